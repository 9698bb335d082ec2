/*
 * Empty persistent singleton that has only the base lifecycle behaviour.
 */
using System;
using BraveLin;
using UnityEngine;
using Random = UnityEngine.Random;

namespace BraveLin
{
    public class Game : Singleton<Game>
    {
        
    }
}
