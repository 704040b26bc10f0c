// Stand-in for the UI sprite toolkit's UI: the scene's UI object; a mouse-down/touch presses the topmost shown, enabled button or toggle under it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UI : MonoBehaviour
{
    public static UI instance;

    public float scaleFactor = 1f;
    public AudioClip buttonClick;

    private AudioSource _audio;

    void Awake()
    {
        instance = this;
    }

    public void playSound(AudioClip clip)
    {
        if (_audio == null)
            _audio = gameObject.AddComponent<AudioSource>();
        _audio.PlayOneShot(clip);
    }

    void Update()
    {
        if (!Input.GetMouseButtonDown(0))
            return;
        float x = Input.mousePosition.x;
        float y = Screen.height - Input.mousePosition.y;
        // Front to back: higher layer drawOrder, then lower depth (z), then the later made.
        foreach (UIToolkit layer in layers().Reverse())
        {
            UITouchableSprite hit = layer.objects.OfType<UITouchableSprite>().Reverse()
                .OrderBy(s => s.localPosition.z)
                .FirstOrDefault(s => !s.hidden && !s.disabled && s.contains(x, y));
            if (hit != null)
            {
                hit.touched();
                return;
            }
        }
    }

    // The scene's layers, back to front.
    private static IEnumerable<UIToolkit> layers()
    {
        UIToolkit[] all = FindObjectsOfType(typeof(UIToolkit)) as UIToolkit[];
        return all.OrderBy(l => l.drawOrder);
    }

    // Stand-in only: one line per shown, not fully transparent sprite, button, toggle or non-empty text,
    // layers back to front, e.g. "button Button_Play.png at (480, 400)" (sprites: their centre; text: its anchor).
    public List<string> Describe()
    {
        List<string> lines = new List<string>();
        foreach (UIToolkit layer in layers())
        {
            foreach (UIObject o in layer.objects)
            {
                if (o.hidden || o.color.a <= 0f || (o is UITextInstance && ((UITextInstance)o).text.Length == 0))
                    continue;
                Vector2 p = o.place;
                lines.Add(o.label + " at (" + Mathf.RoundToInt(p.x) + ", " + Mathf.RoundToInt(p.y) + ")");
            }
        }
        return lines;
    }

    // Stand-in only: the first shown button or toggle (disabled or not) whose normal (toggle: off) image is that, or null.
    public static UISprite FindButton(string normalImageName)
    {
        foreach (UIToolkit layer in layers())
        {
            foreach (UITouchableSprite s in layer.objects.OfType<UITouchableSprite>())
            {
                if (!s.hidden && s.imageName == normalImageName)
                    return s;
            }
        }
        return null;
    }
}
