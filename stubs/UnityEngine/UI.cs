// Stand-in for Unity's UI, TextMesh Pro, events and scene management, with only the members the game's
// scripts call. No layout and no drawing: the widgets hold their state.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent
	{
		internal readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void Invoke() => listeners.ForEach(call => call());
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public enum LoadSceneMode { Single }

	public static class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		// Done at the next frame.
		public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;

		public static Scene GetActiveScene() => Engine.scene;

		internal static void Loaded(Scene scene) => sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class RawImage : Behaviour
	{
		public Color color = Color.white;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class InputField : Behaviour
	{
		static InputField focused;
		string content = "";
		public int characterLimit;

		public string text
		{
			get => content;
			set => content = characterLimit > 0 && value.Length > characterLimit ? value.Substring(0, characterLimit) : value;
		}

		public bool isFocused => ReferenceEquals(focused, this);
		/// <summary>
		/// Select does nothing in this stub, so only ActivateInputField gives focus; in Unity,
		/// Select makes the field the selected object, which focuses it.
		/// </summary>
		public void Select() { }
		public void ActivateInputField() => focused = this;
	}
}

namespace TMPro
{
	public class TextMeshPro : UnityEngine.Behaviour
	{
		public string text = "";
	}

	public class TMP_InputField : UnityEngine.Behaviour
	{
		public string text = "";
	}
}
