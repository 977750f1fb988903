using UnityEngine;

/// <summary>
/// Paints one alphamap cell under this object each frame and restores the terrain's original splat
/// weights when the application quits.
/// </summary>
public class HarvesterTEX : MonoBehaviour {

	float[,,] map;
	float[,,] map2;
	private int posX;
	private int posZ;
	float[,,] splatmapData = new float[1, 1, 2];
	Vector3 cham;
	public Terrain myTerrain;

	Vector3 cham2 ;

	Terrain ter;

	float[,,] bcupp;
	protected int alphaTerrainWidth;
	protected int alphaTerrainHeight;
	int posXInTerrainTerrain;
	int posZInTerrainTerrain;
	// Use this for initialization
	void Awake () {

		this.alphaTerrainWidth = myTerrain.terrainData.alphamapWidth;
		this.alphaTerrainHeight = myTerrain.terrainData.alphamapHeight;
		// Snapshot of every layer, taken before any painting, so OnApplicationQuit can write it
		// back.
		bcupp = myTerrain.terrainData.GetAlphamaps (0, 0, alphaTerrainWidth, alphaTerrainHeight);
		this.splatmapData = new float[myTerrain.terrainData.alphamapWidth, myTerrain.terrainData.alphamapHeight, myTerrain.terrainData.alphamapLayers];
        map = new float[1, 1, myTerrain.terrainData.alphamapLayers];

	    cham = myTerrain.transform.position;

		cham2 = transform.position;
	
	}
	
	void Start () {
		
	}
	void Update () {
		UpdateMapOnTheTarget ();
	
	}
	void UpdateMapOnTheTarget()
	{
		print ("paint");
        // World to alphamap cell: with a 1000-unit terrain, a 512-wide alphamap and x 250 units
        // from the terrain origin, 250 / 1000 * 512 = 128.
        posXInTerrainTerrain = (int)((this.transform.position.x - cham.x) / myTerrain.terrainData.size.x * myTerrain.terrainData.alphamapWidth);
        posZInTerrainTerrain = (int)((this.transform.position.z - cham.z) / myTerrain.terrainData.size.z * myTerrain.terrainData.alphamapHeight);
        // Off the terrain there is no cell to paint.
        if (posXInTerrainTerrain < 0 || posZInTerrainTerrain < 0 || posXInTerrainTerrain >= alphaTerrainWidth || posZInTerrainTerrain >= alphaTerrainHeight)
            return;
        // splatmapData is indexed [z, x], matching the layout GetAlphamaps returns; indexes 0 and
        // 3 assume the terrain has at least four layers.
        splatmapData[posZInTerrainTerrain, posXInTerrainTerrain, 0] = map[0, 0, 0] = 0;
		splatmapData[posZInTerrainTerrain, posXInTerrainTerrain, 3] = map[0, 0, 3] = 1;
		myTerrain.terrainData.SetAlphamaps(posXInTerrainTerrain, posZInTerrainTerrain, map);
		cham2 = transform.position;
	}
	void OnApplicationQuit()
	{

		// Changes made through SetAlphamaps persist in the terrain data asset, so the snapshot is
		// written back here.
		myTerrain.terrainData.SetAlphamaps (0, 0, bcupp);
		print ("quit");
	}
}
