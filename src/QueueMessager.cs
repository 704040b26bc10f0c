/*
 * A first-in, first-out queue drained by one coroutine, which draws each message and waits
 * messageTime before the next; _isShowing keeps a second coroutine from starting meanwhile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows queued messages in the message box one after another, each for messageTime.
/// </summary>
public class QueueMessager : MonoBehaviour
{
    public float messageTime = 2f;

    private Queue<string> _messages = new Queue<string>();
    private bool _isShowing;

    public void QueueMessage(string message)
    {
        _messages.Enqueue(message);
        if (!_isShowing)
        {
            StartCoroutine(ShowMessages());
        }
    }

    IEnumerator ShowMessages()
    {
        _isShowing = true;
        while (_messages.Count > 0)
        {
            RFR_MessageBoxManager.Instance.DrawMessage(_messages.Dequeue(), MessagePosition.atLeftEdge);
            yield return new WaitForSeconds(messageTime);
        }
        // Reset only once the queue is empty, so a later message starts a new coroutine.
        _isShowing = false;
    }
}
