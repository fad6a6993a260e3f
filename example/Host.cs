using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

//the host's part: starts at the Menu, runs frames on the engine stand-in and turns typed lines into the mouse and keys
public class Host
{
	//the Select button goes up in the frame after a click
	private bool _release;

	public static void Main()
	{
		Host host = new Host();
		string line;
		while((line = Console.ReadLine()) != null)
		{
			host.Command(line);
		}
	}

	public Host()
	{
		Engine.Reset();
		Application.loaders["Menu"] = Scenes.Menu;
		Application.loaders["Game"] = Scenes.Game;
		Scenes.Menu();
	}

	//one typed line: frames N, key K, axis NAME V, hover T..., click, show
	public void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch(words.Length > 0 ? words[0] : line)
			{
			case "frames":
				Frames(int.Parse(words[1]));
				break;
			case "key":
				Input.PressKey(Enum.Parse<KeyCode>(words[1]));
				break;
			case "axis":
				Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
				break;
			case "hover":
				List<GameObject> targets = new List<GameObject>();
				for(int i = 1; i < words.Length; i++)
				{
					targets.Add(Target(words[i]));
				}
				Engine.mouseOver = targets;
				break;
			case "click":
				Input.PressButton("Select");
				_release = true;
				break;
			case "show":
				Show();
				break;
			default:
				throw new FormatException();
			}
		}
		catch(Exception)
		{
			Console.WriteLine("unknown command: " + line);
		}
	}

	void Frames(int count)
	{
		for(int i = 0; i < count; i++)
		{
			//the mouse follows the first 3D target's screen point
			GameObject target = Engine.mouseOver.Find(go => go && go.guiText == null && go.guiTexture == null);
			if(target != null && Camera.mainCamera != null)
			{
				Input.mousePosition = Camera.mainCamera.WorldToScreenPoint(target.transform.position);
			}
			Engine.Frame();
			if(_release)
			{
				Input.ReleaseButton("Select");
				_release = false;
			}
		}
	}

	//NAME, NAME#N for the N-th live object of that name, or LANE:INDEX for a lane tile
	GameObject Target(string name)
	{
		string[] tile = name.Split(':');
		if(tile.Length == 2)
		{
			return GameObject.Find("Pathing").GetComponent<Pathing>()._paths[tile[0]][int.Parse(tile[1])].gameObject;
		}
		string[] nth = name.Split('#');
		List<GameObject> found = Engine.scene.FindAll(go => go && go.name == nth[0]);
		return found[nth.Length == 2 ? int.Parse(nth[1]) : 0];
	}

	void Show()
	{
		foreach(GameObject go in Engine.scene)
		{
			if(go && go.guiText != null && go.guiText.enabled && go.guiText.text != string.Empty)
			{
				Console.WriteLine(go.name + ": " + go.guiText.text.Replace("\n", " / "));
			}
		}
		GameObject managerObject = GameObject.Find("Manager");
		if(managerObject != null)
		{
			Manager manager = managerObject.GetComponent<Manager>();
			Console.WriteLine("paused: " + manager._paused);
			foreach(Player player in manager._players)
			{
				foreach(Unit unit in player._units)
				{
					MovingUnit moving = (MovingUnit)unit;
					Console.WriteLine("player " + player._index + " " + unit.GetType().Name + " " + unit._path + " " + moving._targetGrid._index + " " + unit._hp + "/" + unit._maxHp + (moving._playerPausedMove ? " stopped" : ""));
				}
				foreach(Unit building in player._buildings)
				{
					Console.WriteLine("player " + player._index + " " + building.gameObject.name + " " + building._hp + "/" + building._maxHp);
				}
			}
			Console.WriteLine("camera: " + GameObject.Find("CameraBase").transform.position);
		}
		foreach(Tuple<string, Rect> draw in GUI.draws)
		{
			Rect r = draw.Item2;
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "draw {0} {1:F0},{2:F0} {3:F1}x{4:F1}", draw.Item1, r.x, r.y, r.width, r.height));
		}
	}
}
