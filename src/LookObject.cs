/*
 * Declares LookObject as an InteractiveObject with no members of its own.
 */
using UnityEngine;

public class LookObject : InteractiveObject
{
}
