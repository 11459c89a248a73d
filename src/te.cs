/*
 * Prints "1" once, when the object starts.
 */
using UnityEngine;

public class te : MonoBehaviour
{
    void Start()
    {
        print("1");
    }
}
