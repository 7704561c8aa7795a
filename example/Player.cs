// The player: does the engine's part for the game's scripts. It builds the level-complete scene as
// its scene file would, then runs frames and feeds taps, keys and plug-in answers read from
// standard input.
using System;
using System.Globalization;
using UnityEngine;

public static class Player
{
	private const string Usage = "commands: wait S | click X Y | key NAME | send OBJECT METHOD [ARG] | share [ERROR] | screen";

	// The GUITextures that textureAllign1 finds by name, at their start positions (the ends that
	// textureAllign1 gives them, off to the side for those that slide in) and alphas (0 for those
	// that fade in).
	private static readonly (string name, float x, float y, float alpha)[] textures =
	{
		("LCBG", 0, 0, 0),
		("playbutton", 1.2f, 0.27f, 1),
		("Moregames", 1.2f, 0.38f, 1),
		("LCTitle", 0.33f, 1.2f, 0),
		("LBoard", -0.5f, 0.12f, 1),
		("Achivements", -0.5f, 0.12f, 1),
		("Google", 0.23f, 0.23f, 0),
		("Lcbike", -0.5f, 0.28f, 1),
		("LCscore", 0.42f, 0.46f, 0),
		("LCtotalscore", 0.4f, 0.36f, 0),
		("resetbutton", 1.2f, 0.49f, 1),
		("ShareonFB", 0.43f, 0.28f, 0),
		("Homebutton", 1.2f, 0.6f, 1),
		("promotion", 1.2f, 0.82f, 1),
		("Icon", 0.47f, 0.82f, 0),
		("rating", 0.45f, 0.12f, 0),
		("NotSignedIn", 0.38f, 0.21f, 0),
	};

	public static void Main(string[] args)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		if (args.Length != 3 || !int.TryParse(args[1], out int number) || !int.TryParse(args[2], out int seconds))
		{
			Console.WriteLine("usage: dotnet run --project example -- LEVELNAME LEVELNUMBER SECONDS");
			return;
		}
		PlayerPrefs.Open("PlayerPrefs.txt");
		Open(args[0], number, seconds);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				Run(line);
			}
			catch (Exception)
			{
				Console.WriteLine(Usage);
			}
		}
	}

	// Leaves what a finished level leaves, starts the game's first scene (the gameConfigs object)
	// for one frame, then builds the level-complete scene, whose scripts start on the next frame.
	public static textureAllign1 Open(string levelName, int levelNumber, int totalSeconds)
	{
		Screen.width = 800;
		Screen.height = 480;
		JControlledCar.levelName = levelName;
		JControlledCar.currentlevel = JControlledCar.levelNumber = levelNumber;
		JControlledCar.totalSeconds = totalSeconds;
		GameObject configs = new GameObject("gameConfigs");
		configs.AddComponent<gameConfigs>();
		configs.AddComponent<LoadXML>();
		Engine.Frame();
		foreach (var t in textures)
		{
			GameObject go = new GameObject(t.name);
			go.transform.position = new Vector3(t.x, t.y, 0);
			GUITexture texture = go.AddComponent<GUITexture>();
			texture.texture = new Texture2D { name = t.name };
			texture.color = new Color(1, 1, 1, t.alpha);
		}
		textureAllign1 screen = new GameObject("levelComplete").AddComponent<textureAllign1>();
		screen.starTex1 = new Texture2D { name = "1 star" };
		screen.starTex2 = new Texture2D { name = "2 stars" };
		screen.starTex3 = new Texture2D { name = "3 stars" };
		screen.starTex4 = new Texture2D { name = "4 stars" };
		screen.starTex5 = new Texture2D { name = "5 stars" };
		screen.GsignedIn = new Texture2D { name = "GsignedIn" };
		screen.selectedOverColor = new Color(1, 0.8f, 0, 1);
		screen.myFont = new Font { name = "font" };
		new GameObject("logo").AddComponent<logoNav>();
		return screen;
	}

	// One command line; the tests run theirs through it too.
	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
			case "wait":
				for (int i = (int)Math.Round(float.Parse(words[1]) / Time.deltaTime); i > 0; i--)
				{
					Engine.Frame();
				}
				break;
			case "click":
				Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
				Input.mouseHeld = true;
				Engine.Frame();
				break;
			case "key":
				Input.keyDown = Enum.Parse<KeyCode>(words[1]);
				Engine.Frame();
				break;
			case "send":
				GameObject.Find(words[1]).SendMessage(words[2], words.Length > 3 ? words[3] : null);
				break;
			case "share":
				gameConfigs.completionHandler(words.Length > 1 ? words[1] : null, "post_id=1");
				break;
			case "screen":
				foreach (var t in textures)
				{
					GUITexture texture = GameObject.Find(t.name)?.guiTexture;
					if (texture)
						Console.WriteLine(t.name + ": " + texture.texture.name + " " + texture.GetScreenRect() + " alpha " + texture.color.a.ToString("0.##"));
				}
				foreach (string drawn in GUI.drawn)
				{
					Console.WriteLine(drawn);
				}
				break;
			default:
				Console.WriteLine(Usage);
				break;
		}
	}
}
