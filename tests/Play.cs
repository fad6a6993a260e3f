using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

//the engine stand-in is one static scene, so tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//a player at the example's host: typed lines in, what it printed out
public abstract class Play
{
	protected readonly StringWriter _out = new StringWriter();
	protected Host _host;

	protected Play()
	{
		Console.SetOut(_out);
		_host = new Host();
	}

	protected void Do(params string[] lines)
	{
		foreach(string line in lines)
		{
			_host.Command(line);
		}
	}

	protected string Printed { get { return _out.ToString(); } }

	protected static GUIText Text(string name)
	{
		return GameObject.Find(name).guiText;
	}

	protected static List<Grid> Lane(string name)
	{
		return GameObject.Find("Pathing").GetComponent<Pathing>()._paths[name];
	}

	//clicks Start on the Menu; without the AI, the Manager gets no LateUpdate
	protected Manager StartGame(bool ai = true)
	{
		Do("hover Start", "click", "frames 3", "hover");
		Manager manager = GameObject.Find("Manager").GetComponent<Manager>();
		manager.enabled = ai;
		return manager;
	}

	//player 0 chooses a type by key and builds it on a lane, waiting for it to appear
	protected MovingUnit Build(string key, string lane)
	{
		Do("key " + key, "frames 1", "hover " + lane + ":5", "click", "frames 122", "hover");
		List<Unit> units = GameObject.Find("Manager").GetComponent<Manager>()._players[0]._units;
		return (MovingUnit)units[units.Count - 1];
	}
}
