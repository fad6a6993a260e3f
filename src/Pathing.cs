using UnityEngine;
using System.Collections.Generic;

public class Pathing : MonoBehaviour
{
	//Grid prefab reference, with Grid script and attached particle system child object
	public GameObject _pfGrid;
	//3 lane path lists: "left", "right" and "middle"
	[HideInInspector]
	public SortedList<string, List<Grid>> _paths;
	//just a counter, zero-based
	private int index;
	//1.every unit is set to walk from the path list's .Count-1 or 0 index grid
	//2.units move through the grids linearly
	//3.end grid units always stand on grid path list's [.Count-1] or [0] index, depending where does a path end (up/down)

	// Use this for initialization
	void Start ()
	{
		// Keyed by lane name; Grid, HomeBase and Manager look lanes up by these exact strings.
		_paths = new SortedList<string, List<Grid>>();
		//begin positions of the lanes - hardcoded values due to the map design
	//lane path "left":
		//start pos x
		float x = 8;
		//height (y axis)
		float y = 0.8f;
		//start pos z
		float z = 6;
		//zero-based counting
		index = 0;
		//assign path
		string name = "left";
		//list to contain the path
		List<Grid> gridList = new List<Grid>();
		//walk along z first, then along x
		while(x >= -18+2)
		{
			//all terms as parameters in this function
			AddGrid(gridList, x, y, z, name, false); 
			// Left lane: 13 tiles down z at x=8 (z 6 to -18), then 12 along x (6 to -16), 25 in
			// all.
			if(z > -18)
			{
				z-=2;
			}
			else
			{
				x-=2;
			}
		}
		//mark the ends of the lane as bases
		gridList[0].SetHomeMat();
		// Index 0 and Count-1 are the base tiles; Grid.NextGrid never moves units onto them.
		gridList[gridList.Count-1].SetHomeMat();
		//insert the reference to the list of lanes, see Grid script for reference
		_paths.Add(name, gridList);
		
	//lane path "right":
		//same as above but switched priority
		x = 6;
		y = 0.8f;
		z = 8;
		// index is one field shared by all lanes, so it must be reset here or _index would carry
		// on from the left lane.
		index = 0;
		name = "right";
		gridList = new List<Grid>();
		while(z >= -18+2)
		{
			// Right lane: 13 tiles along x at z=8 (x 6 to -18), then 12 down z (6 to -16), 25 in
			// all.
			AddGrid(gridList, x, y, z, name, false);
			//walk along x first, then along z
			if(x > -18)
			{
				x -= 2;
			}
			else
			{
				z -= 2;
			}
		}
		//same as above
		gridList[0].SetHomeMat();
		gridList[gridList.Count-1].SetHomeMat();
		_paths.Add(name, gridList);
		
	//lane path "middle":
		//same as above but now going diagonally across the middle of the table
		x = 6;
		y = 0.8f;
		z = 6;
		index = 0;
		name = "middle";
		gridList = new List<Grid>();
		while(z >= -18+2)
		{
			// Middle lane: 12 diagonal tiles from (6, 6) to (-16, -16).
			AddGrid(gridList, x, y, z, name, false);
			x -= 2;
			z -= 2;
		}
		gridList[0].SetHomeMat();
		gridList[gridList.Count-1].SetHomeMat();
		_paths.Add(name, gridList);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	//instantiate a grid and add it to a path list
	//param: referred grid list
	//param: x position
	//param: height
	//param: z position
	//param: list name [left/right/middle]
	//param: decider if this particular grid should use the home material
	void AddGrid(List<Grid> gridList, float posX, float posY, float posZ, string name, bool home)
	{
		//instantiate the grid prefab
		GameObject newGrid = (GameObject)Instantiate(_pfGrid, new Vector3(posX, posY, posZ), Quaternion.Euler(new Vector3(-90f, 0f, 0f)));
		Grid grid = newGrid.GetComponent<Grid>();
		grid._path = name;
		grid._index = index;
		if(home)
		{
			grid.SetHomeMat();
		}
		//add the grid to the list
		gridList.Add(grid);
		//next index
		index++;
	}
}
