// Host's part (what the player's devices and screen do): the console commands that press keys, click, type and show the screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	public static class Commands
	{
		/// <summary>
		/// Where `show` and the error lines go.
		/// </summary>
		public static TextWriter Out = Console.Out;

		/// <summary>
		/// Set by `quit`.
		/// </summary>
		public static bool QuitRequested { get; set; }

		/// <summary>
		/// Runs one command line; `wait` runs the frames in real time before it returns.
		/// </summary>
		public static void Run(string line)
		{
			string[] parts = line.Trim().Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return;
			int needed = parts[0] == "key" || parts[0] == "axis" ? 3 : parts[0] == "show" || parts[0] == "quit" ? 1 : 2;
			if (parts.Length < needed)
			{
				Out.WriteLine("error: missing argument: " + line.Trim());
				return;
			}
			double number = 0;
			if ((parts[0] == "axis" || parts[0] == "wait")
				&& !double.TryParse(parts[parts.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
			{
				Out.WriteLine("error: not a number: " + line.Trim());
				return;
			}
			try
			{
				switch (parts[0])
				{
					case "key": Key(parts[1], parts[2]); break;
					case "axis": Input.SetAxis(parts[1], (float)number); break;
					case "click": Click(parts[1]); break;
					case "press": Press(parts[1]); break;
					case "release": Release(parts[1]); break;
					case "type": Type(parts[1], parts.Length > 2 ? parts[2] : ""); break;
					case "wait": Program.RunFor(number); break;
					case "show": Out.Write(Show()); break;
					case "quit": QuitRequested = true; break;
					default: Out.WriteLine("error: unknown command: " + line.Trim()); break;
				}
			}
			catch (Exception e)
			{
				// As Unity does with an exception in an event handler: log it and go on.
				Console.Error.WriteLine("Exception: " + e);
			}
			Out.Flush();
		}

		static void Key(string name, string state)
		{
			KeyCode key;
			if (!Enum.TryParse(name, true, out key) || !Enum.IsDefined(typeof(KeyCode), key) || state != "down" && state != "up")
			{
				Out.WriteLine("error: unknown key or state: " + name + " " + state);
				return;
			}
			Input.SetKey(key, state == "down");
		}

		/// <summary>
		/// The active object of that name, or null (and an error line).
		/// </summary>
		public static GameObject Find(string name)
		{
			GameObject go = Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
			if (go == null) Out.WriteLine("error: no active object named " + name);
			return go;
		}

		static void Click(string name)
		{
			GameObject go = Find(name);
			if (go == null) return;
			Button button = go.GetComponent<Button>();
			if (button == null || !button.interactable || !button.enabled)
			{
				Out.WriteLine("error: " + name + " cannot be clicked");
				return;
			}
			ExecuteEvents.Execute(go, Pointer(), ExecuteEvents.pointerClickHandler);
		}

		static void Press(string name)
		{
			GameObject go = Find(name);
			if (go != null) ExecuteEvents.Execute(go, Pointer(), ExecuteEvents.pointerDownHandler);
		}

		static void Release(string name)
		{
			GameObject go = Find(name);
			if (go == null) return;
			ExecuteEvents.Execute(go, Pointer(), ExecuteEvents.pointerUpHandler);
			ExecuteEvents.Execute(go, Pointer(), ExecuteEvents.pointerClickHandler);
		}

		static void Type(string name, string text)
		{
			GameObject go = Find(name);
			if (go == null) return;
			InputField field = go.GetComponent<InputField>();
			if (field == null)
			{
				Out.WriteLine("error: " + name + " is not an input field");
				return;
			}
			field.text = text;
			field.onEndEdit.Invoke(text);
		}

		static PointerEventData Pointer()
		{
			return new PointerEventData(EventSystem.current);
		}

		/// <summary>
		/// The active objects' texts as `name: text` lines, then the buttons that can be clicked.
		/// </summary>
		public static string Show()
		{
			var sb = new StringBuilder();
			var clickable = new StringBuilder();
			foreach (GameObject go in Engine.Objects.ToList())
			{
				if (!go.activeInHierarchy) continue;
				Text text = go.GetComponent<Text>();
				if (text != null && text.enabled) sb.Append(go.name).Append(": ").AppendLine(OneLine(text.text));
				TextMesh mesh = go.GetComponent<TextMesh>();
				if (mesh != null) sb.Append(go.name).Append(": ").AppendLine(OneLine(mesh.text));
				InputField field = go.GetComponent<InputField>();
				if (field != null) sb.Append(go.name).Append(": ").AppendLine(OneLine(field.text));
				Button button = go.GetComponent<Button>();
				if (button != null && button.enabled && button.interactable) clickable.Append(' ').Append(go.name);
			}
			sb.Append("buttons:").AppendLine(clickable.ToString());
			return sb.ToString();
		}

		static string OneLine(string s)
		{
			return (s ?? "").Replace("\n", " / ");
		}
	}
}
