/*
 * Tests for single game scripts: each test builds the objects a script reads, sets its public
 * fields, drives the engine with Engine.Load, Engine.Frame or Engine.Run, and then asserts on
 * positions, active flags, terrain maps or printed text. Ground gives a wide box whose top face
 * serves as the surface for rays, wheels and navigation. Output wraps calls whose printed text is
 * either checked or simply not used.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>The parts that join to the level, each on a few objects made here.</summary>
public class ComponentTests : EngineTest
{
    /// <summary>
    /// Builds a 100 by 100 box one unit thick whose top face sits at top: the centre is at top -
    /// 0.5 and half the height is 0.5, so Ground(0.5f) spans y 0 to 0.5.
    /// </summary>
    static GameObject Ground(float top, string tag = "Untagged")
    {
        GameObject ground = new GameObject("Ground") { tag = tag };
        ground.transform.position = new Vector3(0, top - 0.5f, 0);
        ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        return ground;
    }

    [Fact]
    public void HarvesterTexPaintsTheCellUnderItAndRestoresTheTerrainOnQuit()
    {
        Terrain terrain = Add<Terrain>("Terrain");
        // An 8 by 8 splat map over an 80 by 80 terrain gives cells 10 units wide, so the harvester
        // at x 25, z 45 falls in column 2, row 4, the cell read back below.
        terrain.terrainData = new TerrainData { alphamapWidth = 8, alphamapHeight = 8, alphamapLayers = 4, size = new Vector3(80, 0, 80) };
        float[,,] grass = new float[8, 8, 4];
        // i / 8 is the row and i % 8 the column, so all 64 cells get full weight on layer 0.
        for (int i = 0; i < 64; i++)
            grass[i / 8, i % 8, 0] = 1;
        terrain.terrainData.SetAlphamaps(0, 0, grass);
        Add<HarvesterTEX>("Harvester", 25, 0, 45).myTerrain = terrain;
        Output(() => { Engine.Load(); Engine.Frame(); });
        float[,,] cell = terrain.terrainData.GetAlphamaps(2, 4, 1, 1);
        // The painted cell must have moved its weight from layer 0 to layer 3.
        Assert.Equal(0, cell[0, 0, 0]);
        Assert.Equal(1, cell[0, 0, 3]);
        Output(Engine.Quit);
        // After Quit the whole map must match the grass array again; xUnit compares the two arrays
        // element by element.
        Assert.Equal(grass, terrain.terrainData.GetAlphamaps(0, 0, 8, 8));
    }

    [Fact]
    public void GrainPipeFillsTheTrailerThenOffloadsWhenThePileIsFull()
    {
        GameObject drop = new GameObject("Drop") { tag = "Drop" };
        GameObject trailer = new GameObject("Trailer") { tag = "Trailer" };
        // A unit box whose faces span z 4.5 to 5.5, five units along z from the pipe at the
        // origin.
        trailer.transform.position = new Vector3(0, 0, 5);
        trailer.AddComponent<BoxCollider>();
        Raycaster pipe = Add<Raycaster>("Pipe");
        pipe.HoseEffect = new GameObject("HoseEffect");
        pipe.Grains = new GameObject("Grains");
        pipe.Hose = new GameObject("Hose", typeof(Animator));
        pipe.GrainsOffload = new GameObject("GrainsOffload");
        Output(() =>
        {
            Engine.Load();
            // The hose effect must already be on at 0.9 seconds, and the grains must switch on by
            // 1.1 seconds.
            Engine.Run(0.9f);
            Assert.True(pipe.HoseEffect.activeSelf);
            Assert.False(pipe.Grains.activeSelf);
            Engine.Run(0.2f);
            Assert.True(pipe.Grains.activeSelf);
            // Moving the trailer 50 units away must switch the hose effect off within one frame.
            trailer.transform.position = new Vector3(0, 0, 50);
            Engine.Frame();
            Assert.False(pipe.HoseEffect.activeSelf);
            trailer.transform.position = new Vector3(0, 0, 5);
            // Four more seconds with the trailer back must still leave the drop object inactive.
            Engine.Run(4);
            Assert.False(drop.activeSelf);
            // The pile scale is set directly to the value this test treats as full, so the next
            // frame must offload: hose and grains off, offload and drop on.
            pipe.Grains.transform.localScale = new Vector3(1, .9573655f, 1);
            Engine.Frame();
        });
        Assert.False(pipe.HoseEffect.activeSelf);
        Assert.True(pipe.GrainsOffload.activeSelf);
        Assert.False(pipe.Grains.activeSelf);
        Assert.True(drop.activeSelf);
    }

    [Fact]
    public void SplatterLeavesOneSplatPerPointItsRayMeets()
    {
        GameObject field = Ground(0.5f, "Player");
        GameObject splat = new GameObject("Splat");
        RaycasterForSplatter sprayer = Add<RaycasterForSplatter>("Sprayer", 0, 1, 0);
        // Euler(90, 0, 0) turns the forward axis (0, 0, 1) into (0, -1, 0), so the sprayer at y 1
        // points straight down at the ground.
        sprayer.transform.rotation = Quaternion.Euler(90, 0, 0);
        sprayer.Splat = splat;
        sprayer.RotationObject = field;
        Engine.Load();
        Engine.Run(0.1f);
        // The template Splat object is left out, so only its copies are counted.
        GameObject[] splats = GameObject.All.Where(g => g.name == "Splat" && g != splat).ToArray();
        Assert.Single(splats);
        // The copy must sit 0.1 above the ground's top at 0.5.
        Assert.Equal(0.6f, splats[0].transform.position.y, 4);
    }

    [Fact]
    public void ImplementHooksOntoTheTractorTurnedByLevel()
    {
        // Set before Engine.Load; with Level 2 the test expects the implement turned 90 degrees
        // about y.
        PlayerPrefs.SetInt("Level", 2);
        GameObject tractor = new GameObject("Tractor") { tag = "Tractor" };
        tractor.transform.position = new Vector3(0, 0, 10);
        tractor.AddComponent<BoxCollider>();
        GameObject implement = new GameObject("Implement");
        implement.transform.position = new Vector3(0, 0, 9);
        // The hook starts 0.4 short of the tractor's box, whose faces span z 9.5 to 10.5.
        RaycasterForTractor hook = Add<RaycasterForTractor>("Hook", 0, 0, 9.1f);
        hook.transform.parent = implement.transform;
        hook.Tractor = tractor;
        hook.PlougherPosition = new GameObject("Hitch").transform;
        hook.PlougherPosition.parent = tractor.transform;
        hook.PlougherPosition.localPosition = new Vector3(0, 0, -1.5f);
        Engine.Load();
        Engine.Frame();
        Assert.Same(tractor.transform, implement.transform.parent);
        Assert.Equal(new Vector3(0, 0, -1.5f), implement.transform.localPosition);
        Assert.Equal(Quaternion.Euler(0, 90, 0), implement.transform.localRotation);
    }

    [Fact]
    public void WheelMarksSkidsAndTakesItsGripFromTheGround()
    {
        // Ground top at y 0; wheels at y 0.4 with the default radius 0.5 reach it, so both are
        // grounded.
        Ground(0);
        RCCSkidmarks marks = Add<RCCSkidmarks>("Skidmarks");
        Rigidbody body = Add<Rigidbody>("Car");
        RCCCarControllerV2 car = body.gameObject.AddComponent<RCCCarControllerV2>();
        car._groundMaterial = RCCCarControllerV2.GroundMaterial.Grass;
        car.grassPhysicsMaterial = new PhysicMaterial { staticFriction = 0.6f };
        car._wheelTypeChoise = RCCCarControllerV2.WheelType.DRIFT;
        WheelCollider front = Add<WheelCollider>("Front", 0, 0.4f, 1);
        WheelCollider rear = Add<WheelCollider>("Rear", 0, 0.4f, -1);
        foreach (WheelCollider wheel in new[] { front, rear })
        {
            wheel.transform.parent = body.transform;
            wheel.gameObject.AddComponent<RCCWheelCollider>();
        }
        car.FrontLeftWheelCollider = front;
        Engine.Load();
        // Motion along x with wheels facing z is purely sideways across each wheel.
        body.velocity = new Vector3(5, 0, 0);
        Engine.Frame();
        // The first skidmark entry is expected with lastIndex -1 and at the ground height 0.
        Assert.Equal(-1, marks.skidmarks[0].lastIndex);
        Assert.Equal(0, marks.skidmarks[0].pos.y, 4);
        // Grass friction 0.6 times 1.666 is expected as the front sideways and rear forward
        // stiffness; the asymptotes checked after it are the ones expected with the DRIFT wheel
        // type.
        Assert.Equal(0.6f * 1.666f, front.sidewaysFriction.stiffness, 4);
        Assert.Equal(0.6f * 1.666f, rear.forwardFriction.stiffness, 4);
        Assert.Equal(0.75f, front.sidewaysFriction.asymptoteValue);
        Assert.Equal(0.65f, rear.sidewaysFriction.asymptoteValue);
        Assert.Equal(1f, rear.forwardFriction.asymptoteValue);
    }

    [Fact]
    public void BotPicksANewDestinationOnTheGroundOnceItHasNoPath()
    {
        Ground(2);
        // The agent starts on the ground's top at y 2.
        NavMeshAgent agent = Add<NavMeshAgent>("Bot", 0, 2, 0);
        agent.gameObject.AddComponent<bl_RandomBot>();
        Engine.Load();
        // After 20 seconds the bot must have moved, still have a path and still stand at y 2, the
        // height of the points NavMesh.SamplePosition gives on that box.
        Engine.Run(20);
        Assert.True(agent.hasPath);
        Assert.NotEqual(Vector3.zero, agent.transform.position - new Vector3(0, 2, 0));
        Assert.Equal(2, agent.transform.position.y, 4);
    }

    [Fact]
    public void MiniMapPositionIsCentredOnTheRadar()
    {
        RectTransform radar = (RectTransform)new GameObject("Radar", typeof(RectTransform)).transform;
        radar.sizeDelta = new Vector2(200, 100);
        // The expected (50, 0, 0) equals (0.75 - 0.5) * 200 and (0.5 - 0.5) * 100, a point
        // measured from the radar's centre.
        Vector3 position = bl_MiniMapUtils.CalculateMiniMapPosition(new Vector3(0.75f, 0.5f, 0), radar);
        Assert.Equal(new Vector3(50, 0, 0), position);
    }

    [Fact]
    public void WorldSpaceDrawsItsFootprintWhenSelected()
    {
        GameObject space = new GameObject("WorldSpace", typeof(RectTransform), typeof(bl_WorldSpace));
        ((RectTransform)space.transform).sizeDelta = new Vector2(40, 30);
        space.transform.localPosition = new Vector3(1, 2, 3);
        // Sent directly, without Engine.Load; the cube's width and depth are the 40 by 30 size and
        // its centre is the local position.
        string drawn = Output(() => space.SendMessage("OnDrawGizmosSelected"));
        Assert.Contains("Gizmos.DrawCube (1, 2, 3) (40, 2, 30) RGBA(1, 1, 1, 0.75)", drawn);
        Assert.Contains("Gizmos.DrawWireCube (1, 2, 3) (40, 2, 30)", drawn);
    }
}
