/*
 * Holds one public text message, exposed as an editable component field.
 */
using UnityEngine;

public class JS1 : MonoBehaviour
{
    public string message = "This is a JavaScript code being accessed trough C#.";
}
