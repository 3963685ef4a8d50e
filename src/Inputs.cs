/*
 * Abstract base for input handlers that need one per-frame update.
 */
using UnityEngine;

public abstract class Inputs
{
    public abstract void update();
}
