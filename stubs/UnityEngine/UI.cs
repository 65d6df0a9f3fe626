// Stand-in for the Unity engine, which does not run here: just the members this game calls.
// The UI components and events, keeping the values the scripts read and set; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		private readonly List<UnityAction> mListeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => mListeners.Add(call);
		public void RemoveAllListeners() => mListeners.Clear();
		public void Invoke() { foreach (UnityAction call in mListeners.ToList()) call(); }
	}

	public class UnityEvent<T0>
	{
		private readonly List<UnityAction<T0>> mListeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => mListeners.Add(call);
		public void RemoveAllListeners() => mListeners.Clear();
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in mListeners.ToList()) call(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour { }
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public Texture mainTexture => null;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
		/// <summary>
		/// Counts only the lines separated by '\n'; Unity's text generator also counts the lines
		/// that word wrap creates.
		/// </summary>
		public TextGenerator cachedTextGenerator => new TextGenerator { lineCount = text.Split('\n').Length };
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class CanvasScaler : Behaviour
	{
		public float matchWidthOrHeight;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public UnityEvent onClick { get; } = new UnityEvent();
	}

	public class Slider : Selectable
	{
		public float minValue = 0.0f, maxValue = 1.0f;
		private float mValue;
		public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();
		public float value
		{
			get => mValue;
			set { float v = Mathf.Clamp(value, minValue, maxValue); if (v != mValue) { mValue = v; onValueChanged.Invoke(v); } }
		}
	}

	public class Scrollbar : Selectable
	{
		public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
		public Direction direction;
		public float value, size;
		public int numberOfSteps;
	}

	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public string text;
			public OptionData(string text) { this.text = text; }
		}

		private int mValue;
		public List<OptionData> options { get; } = new List<OptionData>();
		public UnityEvent<int> onValueChanged { get; } = new UnityEvent<int>();
		public int value
		{
			get => mValue;
			set { int v = Math.Max(0, Math.Min(value, options.Count - 1)); if (v != mValue) { mValue = v; onValueChanged.Invoke(v); } }
		}
		public void ClearOptions() { options.Clear(); mValue = 0; }
		public void AddOptions(List<string> texts) => options.AddRange(texts.Select(t => new OptionData(t)));
		/// <summary>
		/// Does nothing here, as there is no caption; in Unity it updates the dropdown's caption to
		/// show the selected option.
		/// </summary>
		public void RefreshShownValue() { }
	}

	public class InputField : Selectable
	{
		public delegate char OnValidateInput(string text, int charIndex, char addedChar);
		public OnValidateInput onValidateInput;
		public char asteriskChar = '*';
		public UnityEvent<string> onValueChanged { get; } = new UnityEvent<string>();
		public UnityEvent<string> onEndEdit { get; } = new UnityEvent<string>();
		public string text { get; set; } = "";

		/// <summary>What a player's typing does: each key goes through onValidateInput ('\0' drops it), then the edit ends.</summary>
		internal void Type(string typed)
		{
			text = "";
			foreach (char c in typed)
			{
				char added = onValidateInput != null ? onValidateInput(text, text.Length, c) : c;
				if (added != '\0') { text += added; onValueChanged.Invoke(text); }
			}
			onEndEdit.Invoke(text);
		}
	}
}
