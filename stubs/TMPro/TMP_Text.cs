// Stand-in for TextMeshPro's text components (text is kept, not laid out: one character a char).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_TextInfo
    {
        public int characterCount;
    }

    public class TMP_Text : Graphic
    {
        string m_text = "";
        public int maxVisibleCharacters = 99999;
        public TMP_TextInfo textInfo { get; } = new TMP_TextInfo();

        public virtual string text
        {
            get => m_text;
            set
            {
                if (m_text == value) return;
                m_text = value;
                ForceMeshUpdate();
                TMPro_EventManager.TEXT_CHANGED_EVENT.Call(this);
            }
        }

        /// <summary>
        /// characterCount is the raw string length, so rich-text tags count too, unlike
        /// TextMeshPro, which counts only parsed characters.
        /// </summary>
        public void ForceMeshUpdate() => textInfo.characterCount = m_text?.Length ?? 0;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : MonoBehaviour
    {
        public int value { get; set; }
    }

    public class FastAction<A>
    {
        readonly List<Action<A>> handlers = new List<Action<A>>();
        public void Add(Action<A> rhs) => handlers.Add(rhs);
        public void Remove(Action<A> rhs) => handlers.Remove(rhs);
        public void Call(A a) { foreach (var h in handlers.ToArray()) h(a); }
    }

    public static class TMPro_EventManager
    {
        public static readonly FastAction<UnityEngine.Object> TEXT_CHANGED_EVENT = new FastAction<UnityEngine.Object>();
    }
}
