/*
 * Map scene with no behaviour of its own; only the base Awake runs.
 */
using UnityEngine;

public class Scene69 : Map {

    public Scene69() {
    }

    protected override void Awake() {
        base.Awake();
    }

    protected override void Update() {

    }

    public override void startEvent(string sEvent) {

    }
}
