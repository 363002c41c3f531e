// Stand-in for the Unity engine: UI (Text, Image, Button, InputField), sprites, renderers and audio, without drawing or sound.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Renderer : Component { }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    // No sound device: isPlaying holds from Play to Stop.
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class CanvasRenderer
    {
        Color color = Color.white;
        public Color GetColor() => color;
        public void SetColor(Color c) => color = c;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke()
        {
            foreach (var call in calls.ToArray())
                try { call(); } catch (Exception e) { Engine.LogException(e); }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();
        // Nothing is drawn, so the fade lands at once on the canvas renderer's colour (as Unity's does, leaving color as it is).
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            if (!useAlpha) targetColor.a = canvasRenderer.GetColor().a;
            canvasRenderer.SetColor(targetColor);
        }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        Sprite over;
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get => over != null ? over : sprite; set => over = value; }
    }

    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color selectedColor { get; set; }
        public Color disabledColor { get; set; }
        public float colorMultiplier { get; set; }
        public float fadeDuration { get; set; }
        public static ColorBlock defaultColorBlock => new ColorBlock
        {
            normalColor = new Color32(255, 255, 255, 255), highlightedColor = new Color32(245, 245, 245, 255),
            pressedColor = new Color32(200, 200, 200, 255), selectedColor = new Color32(245, 245, 245, 255),
            disabledColor = new Color32(200, 200, 200, 128), colorMultiplier = 1, fadeDuration = 0.1f,
        };
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
        public Sprite pressedSprite { get; set; }
        public Sprite selectedSprite { get; set; }
        public Sprite disabledSprite { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        Graphic target;
        public bool interactable { get; set; } = true;
        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
        public SpriteState spriteState { get; set; }
        /// <summary>
        /// With no graphic set, this stub looks up a Graphic on the same object and keeps it, while
        /// Unity's getter returns the assigned field as it is, null if none was set.
        /// </summary>
        public Graphic targetGraphic { get => target != null ? target : target = GetComponent<Graphic>(); set => target = value; }
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
        public virtual bool IsInteractable() => interactable;
        public virtual void Select() { if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject); }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && isActiveAndEnabled && IsInteractable()) onClick.Invoke();
        }
    }

    public class InputField : Selectable
    {
        string value = "";
        public Text textComponent { get; set; }
        public string text
        {
            get => value;
            set { this.value = value ?? ""; if (textComponent != null) textComponent.text = this.value; }
        }
    }
}
