/*
 * Declares an empty MonoBehaviour named UpgradeDialog with no members.
 */
using UnityEngine;

public class UpgradeDialog : MonoBehaviour
{
}
