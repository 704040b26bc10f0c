// Stand-in for the leaderboard service: keeps each chapter's best score and logs it.
using System.Collections.Generic;
using UnityEngine;

public static class GameCenterCentre
{
    static readonly SortedDictionary<int, float> _bestScores = new SortedDictionary<int, float>();

    public static void UploadChapterScore(int chapter, float score)
    {
        float best;
        if (!_bestScores.TryGetValue(chapter, out best) || score > best)
            _bestScores[chapter] = score;
        Debug.Log("Leaderboard: chapter " + chapter + " score " + score + ", best " + _bestScores[chapter]);
    }

    public static void ShowLeaderboard()
    {
        if (_bestScores.Count == 0) Debug.Log("Leaderboard: no scores");
        foreach (KeyValuePair<int, float> entry in _bestScores)
            Debug.Log("Leaderboard: chapter " + entry.Key + " best " + entry.Value);
    }
}
