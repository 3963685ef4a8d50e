/*
 * Forwards text to Unity's console through a static Log method.
 */
using UnityEngine;

public class Debugger {
    public Debugger() {
    }
    ~Debugger() {
    }
    public static void Log(string sInput) {
        Debug.Log(sInput);    
    }
}
