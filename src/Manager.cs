using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//this class handles game logic, event triggers, AI, win lose conditions etc.
public class Manager : MonoBehaviour
{
	//number of players
	[HideInInspector]
	public int _playerCount = 2;
	//which one the AI controls (0/1)
	[HideInInspector]
	public int _aiPlayer = 1;
	//produced unit index
	[HideInInspector]
	public int _produceUnit = 0;
	//array of players
	[HideInInspector]
	public Player[] _players;
	//index of player array, which stores current player index
	[HideInInspector]
	public int _currentPlayer = 0;
	//2 bases
	public HomeBase[] _bases;
	//nodes of both players, set in the inspector
	public BaseNode[] _nodes0;
	public BaseNode[] _nodes1;
	//game status - paused or not
	public bool _paused = false;
	//tint for each unit type [0-2] of each player
	public Color[] _teamColors0;
	public Color[] _teamColors1;
	//click audio for build icon types
	public AudioClip _selectProduceUnitSfx;
	//victory sound
	public AudioClip _winSfx;
	//timer before deciding on a spawn
	private float _aiTimer = 0;
	//list of AI spawn sets
	private List<int[]> _spawnSets;
	//queue of unit types the AI builds next
	private Queue<int> _spawnQueue;
	//ai spawn path
	private int _spawnPath;
	//time to wait before the next AI build, randomised after each build
	private float _aiTargetTimer = 2f;
	//lane paths, coupled with Grid._path, Pathing._paths
	private string[] _paths = new string[]{"left", "right", "middle"};


	/// <summary>
	/// Players are created here, before the first LateUpdate reads them; _bases needs one entry per
	/// player.
	/// </summary>
	void Start ()
	{
		Application.targetFrameRate = 60;
		//setup and refer all bases, nodes... in the inspector, so that we don't have to dynamically allocate and match nodes & bases, see script BaseNode.cs, HomeBase.cs
		_players = new Player[_playerCount];
		for(int i = 0; i < _playerCount; i++)
		{
			// The Player constructor looks up the Manager and SlotText objects, so both must exist
			// in the scene.
			_players[i] = new Player();
			//allocate all referenced bases with their owners
			_players[i]._index = i;
			_players[i]._units = new List<Unit>();
			_players[i]._buildings = new List<Unit>();
			_players[i]._base = _bases[i];
			_players[i]._base._owner = _players[i];
			// The base is listed among the buildings, and HomeBase.Remove takes it out of this
			// list.
			_players[i]._buildings.Add(_players[i]._base);
			// Only players 0 and 1 get nodes; with more players the rest would have none.
			if(i == 0)
			{
				//assign the player's nodes
				for(int j = 0; j < _nodes0.Length; j++)
				{
					_nodes0[j]._owner = _players[i];
					_players[i]._buildings.Add(_nodes0[j]);
				}
			}
			//same as above
			if(i == 1)
			{
				for(int j = 0; j < _nodes1.Length; j++)
				{
					_nodes1[j]._owner = _players[i];
					_players[i]._buildings.Add(_nodes1[j]);
				}
			}
		}
		//queue of units for spawnsets
		_spawnQueue = new Queue<int>();
		//hardcoded AI spawn sets
		_spawnSets = new List<int[]>();
		// Each set is a sequence of unit types 0-2 built in order; sets may differ in length, like
		// {1,1}.
		_spawnSets.Add(new int[]{0,2,1});
		_spawnSets.Add(new int[]{0,0,2});
		_spawnSets.Add(new int[]{1,1});
		_spawnSets.Add(new int[]{1,2,2});
		_spawnSets.Add(new int[]{0,2,2});
		_spawnSets.Add(new int[]{1,1,2});
	}
	
	//call this on lateupdate and not on update to ensure the list of units has been setup and will not try to access an empty non-existent player list
	void LateUpdate()
	{
		// The AI wait only counts while its base is idle with a free slot, so the 1-2 s wait
		// starts after the previous build ends.
		AIMoves();
	}
	
	//AI: builds units from random spawn sets, moving on to the next lane with each set
	public void AIMoves()
	{
		//default conditions for the AI to begin actions
		if(!_paused && _players[_aiPlayer]._spawnedUnits < _players[_aiPlayer]._spawnedUnitsMax && _players[_aiPlayer]._base._buildTimer <= 0f)
		{
			//count time until the next build
			_aiTimer += Time.deltaTime;
			//build when the wait time has passed
			if(_aiTimer >= _aiTargetTimer)
			{
				//let it use all units in queue before refilling them
				if(_spawnQueue.Count < 1)
				{
					//enqueue a random spawnset, in sequential order
					foreach(int i in _spawnSets[Mathf.Clamp(Random.Range(0, _spawnSets.Count), 0, _spawnSets.Count-1)])
					{
						_spawnQueue.Enqueue(i);
					}
					//move on to the next lane
					if(_spawnPath >= 2)
					{
						// The lane changes once per spawn set, so a whole set goes down one lane;
						// the first set uses index 1, "right".
						_spawnPath = 0;
					}
					else
					{
						_spawnPath++;
					}
				}
				//use AI's base function to build the next queued unit on the current lane
				_players[_aiPlayer]._base.BuildUnit(_spawnQueue.Dequeue(), _paths[_spawnPath]);
				//reset timer back to beginning of counting
				_aiTimer = 0f;
				//pick a new random wait time
				_aiTargetTimer = Random.Range(1f, 2f);
			}
		}
	}
	
	//set produce unit for bases
	//param: unit type [0/1/2]
	public void SetProduceUnit(int unitIndex)
	{
		//sets unit index on the unit build button
		_produceUnit = unitIndex;
		//button sound
		gameObject.audio.PlayOneShot(_selectProduceUnitSfx);
	}
	
	//game status
	public void Lost()
	{
		//pause game
		_paused = true;
		//tell player about game status
		GameObject.Find("MiddleText").guiText.text = "You lost...";
		//move the camera
		GameObject cam = GameObject.Find("CameraBase");
		// Lost and Win move the camera to opposite corners, (13, 13) and (-13, -13), keeping its
		// height.
		cam.transform.position = new Vector3(13f, cam.transform.position.y, 13f);
		//activate return button
		GameObject.Find("QuitButton").guiText.enabled = true;
	}
	
	//game status
	public void Win()
	{
		//pause game
		_paused = true;
		//tell player about game status
		GameObject.Find("MiddleText").guiText.text = "You win!";
		gameObject.audio.PlayOneShot(_winSfx);
		//move the camera
		GameObject cam = GameObject.Find("CameraBase");
		cam.transform.position = new Vector3(-13f, cam.transform.position.y, -13f);
		//activate return button
		GameObject.Find("QuitButton").guiText.enabled = true;
	}
}
