/*
 * Base for cutscene components whose sequence is the coroutine returned by Play.
 */
using System.Collections;
using UnityEngine;

public abstract class Cutscene : MonoBehaviour
{
    public abstract IEnumerator Play();
}
