/*
 * An empty behaviour: attaching it adds nothing.
 */
using UnityEngine;

public class MyIABUIManager : MonoBehaviour
{
}
