/*
 * Lazily created singleton: a plain C# object held in a static field, so its flags and counters
 * outlive any scene.
 */
using UnityEngine;

public class SingleClass {

    private static SingleClass instance;
    public bool isFreshNum;
    public int receiveMailNumTemp;
    public bool openAfterDialog;
    public string deleteKey = string.Empty;

    private SingleClass()
    {
    }
    public static SingleClass GetInstance()
    {
        if (instance == null)
        {
            // Created on the first GetInstance call; every later call returns that same object.
            instance = new SingleClass();
        }
        return instance;
    }
}
