// Stand-in for iTween's ShakeRotation: shakes the object's local rotation by a fading random amount, then puts it back.
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 _amount;
    float _time;
    float _elapsed;
    Quaternion _startRotation;

    // A new shake on an object already shaking replaces the old one and keeps its resting rotation.
    public static void ShakeRotation(GameObject target, Vector3 amount, float time)
    {
        iTween shake = target.GetComponent<iTween>();
        if (shake == null)
        {
            shake = target.AddComponent<iTween>();
            shake._startRotation = target.transform.localRotation;
        }
        shake._amount = amount;
        shake._time = time;
        shake._elapsed = 0;
    }

    void Update()
    {
        _elapsed += Time.deltaTime;
        if (_elapsed >= _time)
        {
            transform.localRotation = _startRotation;
            Destroy(this);
            return;
        }
        float fade = 1f - _elapsed / _time;
        transform.localRotation = _startRotation * Quaternion.Euler(
            Random.Range(-1f, 1f) * _amount.x * fade,
            Random.Range(-1f, 1f) * _amount.y * fade,
            Random.Range(-1f, 1f) * _amount.z * fade);
    }
}
