/*
 * Paints the terrain under this object every frame by setting layer 0 to weight 0 and layer 3 to
 * weight 1 in a single alphamap cell. Awake snapshots the terrain's alphamaps, and
 * OnApplicationQuit writes that snapshot back. The terrain needs at least four layers.
 */
using UnityEngine;

public class HarvesterTEX : MonoBehaviour {

	float[,,] map;
	float[,,] splatmapData;
	Vector3 terrainPosition;
	public Terrain myTerrain;

	float[,,] originalAlphamaps;
	protected int alphaTerrainWidth;
	protected int alphaTerrainHeight;
	int posXInTerrain;
	int posZInTerrain;
	// Use this for initialization
	void Awake () {

		this.alphaTerrainWidth = myTerrain.terrainData.alphamapWidth;
		this.alphaTerrainHeight = myTerrain.terrainData.alphamapHeight;
		originalAlphamaps = myTerrain.terrainData.GetAlphamaps (0, 0, alphaTerrainWidth, alphaTerrainHeight);
		this.splatmapData = new float[myTerrain.terrainData.alphamapWidth, myTerrain.terrainData.alphamapHeight, myTerrain.terrainData.alphamapLayers];
        map = new float[1, 1, myTerrain.terrainData.alphamapLayers];

	    terrainPosition = myTerrain.transform.position;
	
	}
	
	void Start () {
		
	}
	void Update () {
		UpdateMapOnTheTarget ();
	
	}
	void UpdateMapOnTheTarget()
	{
		print ("paint");
        // The world offset becomes a fraction of the terrain size, then a cell index. For example,
        // a terrain 1000 wide with a 512 alphamap and an offset of 250 gives 250/1000*512 = 128.
        posXInTerrain = (int)((this.transform.position.x - terrainPosition.x) / myTerrain.terrainData.size.x * myTerrain.terrainData.alphamapWidth);
        posZInTerrain = (int)((this.transform.position.z - terrainPosition.z) / myTerrain.terrainData.size.z * myTerrain.terrainData.alphamapHeight);
        // Off the terrain there is no cell to paint.
        if (posXInTerrain < 0 || posZInTerrain < 0 || posXInTerrain >= alphaTerrainWidth || posZInTerrain >= alphaTerrainHeight)
            return;
        splatmapData[posZInTerrain, posXInTerrain, 0] = map[0, 0, 0] = 0;
		splatmapData[posZInTerrain, posXInTerrain, 3] = map[0, 0, 3] = 1;
		myTerrain.terrainData.SetAlphamaps(posXInTerrain, posZInTerrain, map);
	}
	void OnApplicationQuit()
	{

		// Writing back the Awake snapshot undoes every cell painted during play.
		myTerrain.terrainData.SetAlphamaps (0, 0, originalAlphamaps);
		print ("quit");
	}
}
