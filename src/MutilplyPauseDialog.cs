using UnityEngine;

/// <summary>
/// Uses PauseDialog behaviour unchanged for multiplayer.
/// </summary>
public class MutilplyPauseDialog : PauseDialog
{
    
}
