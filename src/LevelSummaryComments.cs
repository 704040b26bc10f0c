/*
 * Holds two inspector-filled lists of heading and comment pairs and picks one at random as the
 * message for a level summary.
 */
using System;
using UnityEngine;


[Serializable]
public class Comment
{
    public string heading;
    public string comment;
}

public class LevelSummaryComments : MonoBehaviour
{
    public Comment[] comments;
    public Comment[] easyModeComments;

    public Comment RandomComment
    {
        get
        {
            // Level 0 always shows the first comment, so the list must not be empty.
            if (RFR_GameLevel.instance.Id == 0)
            {
                return comments[0];
            }
            // With easy mode on, about one pick in five (a value above 0.8) comes from the easy
            // list instead.
            if (RFR_GameManager.Instance.gameSaveData.isEasyModeOn && UnityEngine.Random.value > 0.8f)
            {
                int easyCommentIndex = UnityEngine.Random.Range(0, easyModeComments.Length);
                return easyModeComments[easyCommentIndex];
            }
            int commentIndex = UnityEngine.Random.Range(0, comments.Length);
            return comments[commentIndex];
        }
    }
}
