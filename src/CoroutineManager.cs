/*
 * Lazily creates one CoroutineManager on a new GameObject the first time Instance is read.
 */
using UnityEngine;

public class CoroutineManager : MonoBehaviour
{
    static CoroutineManager instance;

    public static CoroutineManager Instance {
        get {
            // Unity's overloaded null check also makes a new manager after the old object is
            // destroyed.
            if (instance == null) {
                GameObject obj = new GameObject ();
                instance = obj.AddComponent<CoroutineManager> ();
                obj.name = "CoroutineManager";
            }
            return instance;
        }
    }
}
