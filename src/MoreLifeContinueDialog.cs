/*
 * A MapContinueDialog subtype that adds nothing to the base dialog's behavior.
 */
using UnityEngine;

public class MoreLifeContinueDialog : MapContinueDialog
{

}
