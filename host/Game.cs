using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// The engine player's part for this game, as the program and the tests use it: Boot registers
	/// the two scene builders and loads LoadingScene (whose cLoadingScreen loads MainScene), Run
	/// carries out one typed command (wait, tap, swipe, press, back, pause, resume, show, quit)
	/// on the frame loop, and Show prints the screen.
	/// </summary>
	public static class Game
	{
		public const int ScreenWidth = 1080;
		public const int ScreenHeight = 1920;
		public const float SwipeLength = 300f;
		public const string Version = "1.0";

		static bool s_Paused;
		static bool s_Quit;

		/// <summary>True once the application has quit (the quit command) or the game asked to (Application.Quit).</summary>
		public static bool HasQuit
		{
			get { return s_Quit || EnginePlayer.QuitRequested; }
		}

		/// <summary>Starts the game afresh: settings applied, scenes registered, LoadingScene loaded.</summary>
		public static void Boot()
		{
			EnginePlayer.Reset();
			Screen.SetDisplay(ScreenWidth, ScreenHeight);
			Application.version = Version;
			s_Paused = false;
			s_Quit = false;

			string seed = Environment.GetEnvironmentVariable("GAME_SEED");
			int value;
			MainScene.Seed = !string.IsNullOrEmpty(seed) && int.TryParse(seed, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : (int?)null;

			EnginePlayer.RegisterScene(LoadingScene.Name, LoadingScene.Build);
			EnginePlayer.RegisterScene(MainScene.Name, MainScene.Build);
			SceneManager.LoadScene(LoadingScene.Name);
		}

		/// <summary>Carries out one command line; returns what it printed (also written to standard output).</summary>
		public static string Run(string commandLine)
		{
			string output = Execute(commandLine == null ? new string[0] : commandLine.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
			if (EnginePlayer.QuitRequested)
			{
				Quit();
			}
			if (!string.IsNullOrEmpty(output))
			{
				Console.Out.Write(output);
			}
			return output ?? string.Empty;
		}

		static string Execute(string[] words)
		{
			if (words.Length == 0 || HasQuit)
			{
				return null;
			}
			string command = words[0].ToLowerInvariant();
			float x, y;
			switch (command)
			{
				case "show":
					return Show();
				case "quit":
					Quit();
					return null;
				case "pause":
				case "resume":
					s_Paused = command == "pause";
					EnginePlayer.SetApplicationPaused(s_Paused);
					return null;
			}
			if (s_Paused)
			{
				return "[host] the application is paused: " + words[0] + " ignored\n";
			}
			switch (command)
			{
				case "wait":
					if (words.Length == 2 && TryNumber(words[1], out x) && x >= 0f)
					{
						Wait(x);
						return null;
					}
					break;
				case "tap":
					if (words.Length == 3 && TryNumber(words[1], out x) && TryNumber(words[2], out y))
					{
						Tap(x, y);
						return null;
					}
					break;
				case "swipe":
					if (words.Length == 2 && (words[1] == "left" || words[1] == "right"))
					{
						Swipe(words[1] == "right");
						return null;
					}
					break;
				case "press":
					if (words.Length == 2)
					{
						return Press(words[1]) ? null : "[host] no active button " + words[1] + "\n";
					}
					break;
				case "back":
					Back();
					return null;
			}
			return "[host] unknown command: " + string.Join(" ", words) + "\n";
		}

		static bool TryNumber(string text, out float value)
		{
			return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}

		#region Commands
		/// <summary>Runs frames for that many seconds of game time.</summary>
		public static void Wait(float seconds)
		{
			EnginePlayer.Run(seconds);
		}

		/// <summary>Runs frames until the condition holds (checked before each frame) or maxSeconds pass; true if it held.</summary>
		public static bool WaitUntil(Func<bool> condition, float maxSeconds)
		{
			for (float t = 0f; t <= maxSeconds && !EnginePlayer.QuitRequested; t += EnginePlayer.FrameTime)
			{
				if (condition())
				{
					return true;
				}
				EnginePlayer.Step();
			}
			return condition();
		}

		/// <summary>A touch at the pixel: down one frame, up the next; a button under it is clicked, as the event system does.</summary>
		public static void Tap(float x, float y)
		{
			var position = new Vector2(x, y);
			Input.SetTouch(position, TouchPhase.Began);
			EnginePlayer.Step();
			Button button = ButtonAt(position);
			Input.SetTouch(position, TouchPhase.Ended);
			if (button != null)
			{
				button.Press();
			}
			EnginePlayer.Step();
		}

		/// <summary>A touch dragged SwipeLength pixels from the screen centre over 3 frames, then lifted; a scroll view under it is dragged.</summary>
		public static void Swipe(bool right)
		{
			var start = new Vector2(ScreenWidth / 2f, ScreenHeight / 2f);
			ScrollRect scroll = ScrollAt(start);
			DragEvents drag = scroll != null ? scroll.GetComponent<DragEvents>() : null;
			if (scroll != null)
			{
				scroll.OnBeginDrag(start);
			}
			Input.SetTouch(start, TouchPhase.Began);
			EnginePlayer.Step();
			Vector2 position = start;
			for (int i = 1; i <= 3; i++)
			{
				position = start + new Vector2((right ? 1f : -1f) * SwipeLength * i / 3f, 0f);
				if (scroll != null)
				{
					scroll.OnDrag(position);
					if (drag != null)
					{
						drag.m_OnDrag.Invoke();
					}
				}
				Input.SetTouch(position, TouchPhase.Moved);
				EnginePlayer.Step();
			}
			if (scroll != null)
			{
				scroll.OnEndDrag(position);
				if (drag != null)
				{
					drag.m_OnEndDrag.Invoke();
				}
			}
			Input.SetTouch(position, TouchPhase.Ended);
			EnginePlayer.Step();
		}

		/// <summary>Clicks the active, interactable button of that name (runs its onClick), then runs a frame; false if there is none.</summary>
		public static bool Press(string name)
		{
			foreach (Button button in ActiveButtons())
			{
				if (button.name == name)
				{
					button.Press();
					EnginePlayer.Step();
					return true;
				}
			}
			return false;
		}

		/// <summary>The device's back key, for one frame.</summary>
		public static void Back()
		{
			Input.SetKeyDown(KeyCode.Escape);
			EnginePlayer.Step();
		}

		public static void Pause()
		{
			Run("pause");
		}

		public static void Resume()
		{
			Run("resume");
		}

		/// <summary>The application quits (once): OnApplicationQuit to the scripts, PlayerPrefs saved.</summary>
		public static void Quit()
		{
			if (!s_Quit)
			{
				s_Quit = true;
				EnginePlayer.Quit();
			}
		}
		#endregion

		#region The screen
		/// <summary>The pages shown now (cPage objects whose content is active), in drawing order.</summary>
		public static List<cPage> ActivePages()
		{
			var pages = new List<cPage>();
			foreach (cPage page in UnityEngine.Object.FindObjectsOfType<cPage>())
			{
				if (page.IsPageActive())
				{
					pages.Add(page);
				}
			}
			return pages;
		}

		/// <summary>The visible texts (under the shown pages, active in the hierarchy), by object name, in drawing order.</summary>
		public static List<KeyValuePair<string, string>> Texts()
		{
			var texts = new List<KeyValuePair<string, string>>();
			foreach (cPage page in ActivePages())
			{
				foreach (TMP_Text text in PageTexts(page))
				{
					texts.Add(new KeyValuePair<string, string>(text.name, text.text));
				}
			}
			return texts;
		}

		static IEnumerable<TMP_Text> PageTexts(cPage page)
		{
			foreach (TMP_Text text in page.GetComponentsInChildren<TMP_Text>())
			{
				if (text.isActiveAndEnabled && text.text.Length > 0)
				{
					yield return text;
				}
			}
		}

		/// <summary>The text of the visible text object with that name, or null.</summary>
		public static string Text(string name)
		{
			foreach (KeyValuePair<string, string> text in Texts())
			{
				if (text.Key == name)
				{
					return text.Value;
				}
			}
			return null;
		}

		/// <summary>The buttons that can be pressed now (active, enabled and interactable, under the shown pages).</summary>
		public static List<Button> ActiveButtons()
		{
			var buttons = new List<Button>();
			foreach (cPage page in ActivePages())
			{
				buttons.AddRange(PageButtons(page));
			}
			return buttons;
		}

		static IEnumerable<Button> PageButtons(cPage page)
		{
			foreach (Button button in page.GetComponentsInChildren<Button>())
			{
				if (button.IsActive() && button.IsInteractable())
				{
					yield return button;
				}
			}
		}

		/// <summary>
		/// The screen as text: each shown page, its visible texts ("Name: text") and pressable
		/// buttons; then, during a level, what the field shows (the open teammate's side, the clock,
		/// the shooting arrow), which no text on screen says.
		/// </summary>
		public static string Show()
		{
			var sb = new StringBuilder();
			foreach (cPage page in ActivePages())
			{
				sb.Append("page ").Append(page.m_Page).Append('\n');
				foreach (TMP_Text text in PageTexts(page))
				{
					sb.Append("  ").Append(text.name).Append(": ").Append(text.text.Replace("\n", " ")).Append('\n');
				}
				foreach (Button button in PageButtons(page))
				{
					sb.Append("  button ").Append(button.name).Append('\n');
				}
			}
			AppendField(sb);
			return sb.ToString();
		}

		static void AppendField(StringBuilder sb)
		{
			cMasterManager master = cMasterManager.GetInstance();
			if (master == null || master.m_RunManager == null)
			{
				return;
			}
			switch (master.m_RunManager.GetState())
			{
				case cRunManager.eState.RUNNING:
					cPathManager path = master.m_PathManager;
					sb.AppendFormat(CultureInfo.InvariantCulture, "field: pass {0} (step {1} of {2}), {3:0.0} s left\n",
						path.GetStepDirection(), path.GetCurrentStep() + 1, path.GetNumberOfSteps(), master.m_TimeManager.GetTime());
					break;
				case cRunManager.eState.SHOOTING:
					cShootingBar bar = master.m_ShootingManager.m_ShootingBar;
					if (master.m_ShootingManager.GetShootingState() == cShootingManager.eShootingState.WAITING_FOR_INPUT && bar != null)
					{
						cShootingDifficulty difficulty = master.m_DifficultyManager.GetShootingDifficulty();
						int percent = (int)Math.Round(bar.m_Arrow.localPosition.x / (bar.m_RedBar.sizeDelta.x / 2f) * 100f);
						sb.AppendFormat(CultureInfo.InvariantCulture, "field: shooting arrow at {0}% (gold within {1}%, green within {2}%)\n",
							percent, difficulty.m_GoldPercentage, difficulty.m_GreenPercentage);
					}
					else
					{
						sb.Append("field: shooting (").Append(master.m_ShootingManager.GetShootingState()).Append(")\n");
					}
					break;
			}
		}

		/// <summary>
		/// The button a touch at the pixel clicks, as the event system finds it: the topmost image
		/// under the pixel on a shown page, if it is or lies on a pressable button.
		/// </summary>
		static Button ButtonAt(Vector2 position)
		{
			Image hit = null;
			foreach (cPage page in ActivePages())
			{
				foreach (Image image in page.GetComponentsInChildren<Image>())
				{
					if (image.isActiveAndEnabled && RectTransformUtility.RectangleContainsScreenPoint((RectTransform)image.transform, position, null))
					{
						hit = image;
					}
				}
			}
			Button button = hit != null ? hit.GetComponentInParent<Button>() : null;
			return button != null && button.IsActive() && button.IsInteractable() ? button : null;
		}

		/// <summary>The topmost active scroll view under the pixel, on a shown page.</summary>
		static ScrollRect ScrollAt(Vector2 position)
		{
			ScrollRect found = null;
			foreach (cPage page in ActivePages())
			{
				foreach (ScrollRect scroll in page.GetComponentsInChildren<ScrollRect>())
				{
					if (scroll.IsActive() && RectTransformUtility.RectangleContainsScreenPoint((RectTransform)scroll.transform, position, null))
					{
						found = scroll;
					}
				}
			}
			return found;
		}
		#endregion
	}
}
