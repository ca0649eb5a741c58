/*
 * Unit tests for the island scene: ship and cloud motion, decoration show, hide and flip, and how
 * the placement areas seed, show and remove decorations. xUnit builds a new class instance for
 * each test, so each test works on its own GameScene. Scene.Step advances simulated time, which
 * drives the per-frame movement, timeouts and sounds. The helpers below set up placement and read
 * back which areas currently show a decoration.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class IslandTests {

	/// <summary>
	/// Each test gets its own fresh scene, because xUnit makes a new instance of this class for
	/// each test.
	/// </summary>
	GameScene s=new GameScene();

	PlacementArea[] areas => s.placement.areas;

	/// <summary>
	/// Takes a decoration from the pool by index into the placement prefabs, so it can be tested
	/// without running placement.
	/// </summary>
	Decoration spawn(int prefab){
		return s.decorsPool.Spawn(s.placement.decorsPrefabs[prefab].transform).GetComponent<Decoration>();
	}

	/// <summary>
	/// Uses no initial prefabs, so init leaves every area empty and the later placeDecors calls
	/// decide everything, with a cap of 10 decorations.
	/// </summary>
	void initPlacement(){
		s.placement.initialDecorsPrefabs=new Decoration[0];
		s.placement.maxDecorations=10;
		s.placement.init(s.island.transform.position, s.island);
	}

	/// <summary>
	/// Lays a vertical path at x from y -3 up to top; the tests vary only x and top.
	/// </summary>
	void placeAlong(float x, float top){
		s.placement.placeDecors(new Vector3(x, -3f, 0f), new Vector3(x, top, 0f), 0.5f);
	}

	/// <summary>
	/// One flag per area: true only when it holds a decoration whose sprite is active, so a hidden
	/// seeded decoration reads false.
	/// </summary>
	bool[] shown(){
		return areas.Select(a => a.hasDecoration() && a.getFirstDecoration().sprite.gameObject.activeSelf).ToArray();
	}

	[Fact]
	public void shipMovesAtItsSpeedClimbingByVertSpeedWithIdentityItemsUnscaled(){
		Ship ship=s.ship;
		ship.init(false, s.topLeft, s.bottomRight);
		float scale=ship.transform.localScale.z;
		Assert.InRange(scale, 1f, 1.5f);
		Assert.Equal(scale, ship.transform.localScale.x);
		ship.identityItems[0].localScale=new Vector3(2f, 2f, 2f);
		Scene.Step(1f);
		Vector3 p=ship.transform.position;
		Assert.InRange(-p.x, 1f, 2f);
		// The climb is a tenth of the horizontal travel: moving left by 1.5 gives y 0.15.
		Assert.Equal(-p.x*0.1f, p.y, 4);
		// The identity item was set to scale 2 and is reset to 1 after one step.
		Assert.Equal(new Vector3(1f, 1f, 1f), ship.identityItems[0].localScale);
	}

	[Fact]
	public void shipWrapsFromOnePastOneEdgeToOneBeforeTheOther(){
		Ship ship=s.ship;
		ship.init(true, s.topLeft, s.bottomRight);
		Assert.True(ship.transform.localScale.x<0f);
		ship.transform.position=new Vector3(10.9f, 0f, 0f);
		Scene.Step(0.5f);
		// Half a second of travel from 10.9 ends at exactly -11, so the ship is placed at the far
		// side instead of moving on.
		Assert.Equal(-11f, ship.transform.position.x);
		ship.init(false, s.topLeft, s.bottomRight);
		ship.transform.position=new Vector3(-10.9f, 0f, 0f);
		Scene.Step(0.5f);
		Assert.Equal(11f, ship.transform.position.x);
	}

	[Fact]
	public void pauseStartAndClearStopAndGoAndSetSpeedKeepsTheClimb(){
		Ship ship=s.ship;
		ship.init(true, s.topLeft, s.bottomRight);
		ship.pause();
		Scene.Step(1f);
		Assert.Equal(0f, ship.transform.position.x);
		ship.start();
		ship.setSpeed(3f);
		Scene.Step(1f);
		// Speed 3 for 1 s gives x 3 and y 0.3, so setSpeed keeps the tenth-of-x climb.
		Assert.Equal(3f, ship.transform.position.x, 4);
		Assert.Equal(0.3f, ship.transform.position.y, 4);
		ship.clear();
		Scene.Step(1f);
		// After clear, x does not change over a further second.
		Assert.Equal(3f, ship.transform.position.x, 4);
	}

	[Fact]
	public void setModelLeftScalesTheSpeedBySquareRootOfScaleAtMost1_4(){
		Ship ship=s.ship;
		ship.minScale=ship.maxScale=4f;
		ship.init(true, s.topLeft, s.bottomRight);
		ship.setSpeed(1f);
		ship.setModelLeft(false);
		Assert.Equal(4f, ship.transform.localScale.x);
		Scene.Step(1f);
		// The square root of scale 4 is 2, but the factor is capped at 1.4, so speed 1 covers 1.4
		// in one second.
		Assert.Equal(1.4f, ship.transform.position.x, 4);
		// y reaches 0.196, which is 1.4 times the 0.14 that a tenth of x would give.
		Assert.Equal(0.14f*1.4f, ship.transform.position.y, 4);
	}

	[Fact]
	public void animatedShipLoopsItsSkeletonsUntilCleared(){
		s.animatedShip.init(true, s.topLeft, s.bottomRight);
		Assert.True(s.animatedShip.skeletons[0].loop);
		s.animatedShip.clear();
		Assert.False(s.animatedShip.skeletons[0].loop);
	}

	[Fact]
	public void cloudMovesAsAShipAndSinksByItsShareOfTheCameraClimb(){
		Cloud cloud=s.cloud;
		cloud.init(true, s.topLeft, s.bottomRight);
		cloud.gameObject.SetActive(true);
		s.engine.followCamera.transform.position=new Vector3(0f, 10f, 0f);
		Scene.Step(1f);
		Vector3 p=cloud.transform.position;
		Assert.InRange(p.x, 1f, 2f);
		// With the camera moved up to y 10, the cloud ends between 3 and 3.5 after one step.
		Assert.InRange(p.y, 3f, 3.5f);
		Scene.Step(1f);
		// The camera does not move again, and y stays the same on the second step.
		Assert.Equal(p.y, cloud.transform.position.y, 4);
	}

	[Fact]
	public void decorationShowsAtInitialScaleAndPlaysOneOfItsClipsAfterTheTimeout(){
		Decoration palm=spawn(0);
		palm.setInitialScale=true;
		palm.show();
		Assert.True(palm.sprite.gameObject.activeSelf);
		// setInitialScale makes show start the sprite at zero x and y scale.
		Assert.Equal(new Vector3(0f, 0f, 1f), palm.sprite.transform.localScale);
		Scene.Step(0.2f);
		Assert.Empty(s.soundEngine.audioSource.played);
		Scene.Step(0.2f);
		// No sound at 0.2 s but exactly one by 0.4 s, taken from the effects after the first five.
		Assert.Contains(s.soundEngine.audioSource.played.Single(), s.soundEngine.additionalEfects.Skip(5));
		palm.hide();
		Assert.False(palm.sprite.gameObject.activeSelf);
	}

	[Fact]
	public void flipMirrorsTheSpriteOrElseTheModelAndWidthStaysPositive(){
		Decoration palm=spawn(0);
		palm.flip();
		Assert.Equal(-1f, palm.sprite.width);
		// sprite.width is -1 after flip, but getWidth still reports 1.
		Assert.Equal(1f, palm.getWidth());
		palm.canBeFlipped=false;
		palm.flipScale=true;
		palm.flip();
		Assert.Equal(-1f, palm.modelTr.localScale.x);
	}

	[Fact]
	public void animatedDecorationBringsInItsPanelsAndPlaysItsState(){
		AnimatedDecoration windmill=(AnimatedDecoration)spawn(1);
		windmill.show();
		Assert.True(windmill.panels[0].gameObject.activeSelf);
		Assert.Equal("Turn", windmill.clip.playing);
		windmill.hide();
		Assert.False(windmill.panels[0].gameObject.activeSelf);
		Assert.Null(windmill.clip.playing);
	}

	[Fact]
	public void initSetsAreaDepthAndSeedsHiddenDecorationsInDistinctAreas(){
		s.placement.init(s.island.transform.position, s.island);
		// 1 - 0.03 + 0.01 * 2 gives z 0.99 for the first area.
		Assert.Equal(1f-0.03f+0.01f*2f, areas[0].transform.position.z, 4);
		Decoration[] decs=areas.Where(a => a.hasDecoration()).SelectMany(a => a.getDecorations()).ToArray();
		Assert.InRange(decs.Length, 1, 2);
		// The number of decorations equals the number of areas that hold one, so no area holds
		// two.
		Assert.Equal(decs.Length, areas.Count(a => a.hasDecoration()));
		Assert.All(decs, d => Assert.Equal("Rock", d.gameObject.name));
		Assert.DoesNotContain(true, shown());
	}

	[Fact]
	public void initSpawnsNoMoreThanThereAreAreasAndNoneWithoutInitialPrefabs(){
		s.placement.initialDecorsBase=9;
		s.placement.init(s.island.transform.position, s.island);
		// A base of 9 still gives one decoration per area, never more.
		Assert.All(areas, a => Assert.Single(a.getDecorations()));
		s.placement.clear();
		initPlacement();
		Assert.DoesNotContain(areas, a => a.hasDecoration());
	}

	[Fact]
	public void placeDecorsShowsDecorationsAwayFromThePathAndFromOtherDecorations(){
		initPlacement();
		// Two areas are put 0.4 apart, and only one of them shows below.
		areas[2].transform.position=new Vector3(-2.3f, 0.1f, 0f);
		areas[3].transform.position=new Vector3(-2.3f, 0.5f, 0f);
		placeAlong(1.3f, 6f);
		Assert.Equal(new bool[]{true, false, false, true}, shown());
		// A shown decoration is parented to its area's transform.
		Assert.Same(areas[0].transform, areas[0].getFirstDecoration().transform.parent);
	}

	[Fact]
	public void placeDecorsKeepsToTheYSpanAndTheCap(){
		initPlacement();
		s.placement.maxDecorations=2;
		placeAlong(0f, 3.5f);
		// With the cap at 2 and the path top at 3.5, only the first two areas show.
		Assert.Equal(new bool[]{true, true, false, false}, shown());
	}

	[Fact]
	public void decorationThePathNowPassesTooCloseHidesAndGoesBackToThePool(){
		initPlacement();
		placeAlong(0f, 6f);
		Decoration near=areas[1].getFirstDecoration();
		// The second path at x 2.2 hides area 1's decoration and leaves area 3 empty.
		placeAlong(2.2f, 3.5f);
		Assert.Equal(new bool[]{true, false, true, false}, shown());
		Scene.Step(0.4f);
		// The decoration is still in its area at 0.4 s and gone by 0.6 s, so removal waits on a
		// timeout.
		Assert.True(areas[1].hasDecoration());
		Scene.Step(0.2f);
		Assert.False(areas[1].hasDecoration() || areas[3].hasDecoration());
		Assert.False(near.gameObject.activeSelf);
		Assert.Contains(near.transform, s.decorsPool.despawned);
		s.placement.clear();
		Assert.DoesNotContain(areas, a => a.hasDecoration());
		// clear returns everything, including the decoration that was removed earlier, for a pool
		// count of 4.
		Assert.Equal(4, s.decorsPool.despawned.Count);
	}
}
