/*
 * Unit tests for the menu screens: the cars table and its cells, the task view and shop it opens,
 * scrolling by dragging, the bonus buttons on ButtonedScreen, and the scrolling background. Each
 * test builds its own GameScene, uses the static Input class for presses and drags, and uses
 * Scene.Step for time. initTable shows and fills the table and returns its cells in child order,
 * which the tests index as car ids minus one.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization=true)]

public class ScreensTests {

	GameScene s=new GameScene();

	CarsTable table => s.carsTableScreen.carsTable;

	/// <summary>
	/// show comes before init. The cells come back in child order, so cells[i] is car i + 1.
	/// </summary>
	ClickableElem[] initTable(){
		s.carsTableScreen.show();
		s.carsTableScreen.init();
		return table.GetComponentsInChildren<ClickableElem>();
	}

	/// <summary>
	/// A press, move and release, each followed by a 0.1 s step so the screen sees each phase. It
	/// returns the table's local x.
	/// </summary>
	float drag(float fromX, float toX){
		Input.Press(new Vector3(fromX, 0f, 0f));
		Scene.Step(0.1f);
		Input.Move(new Vector3(toX, 0f, 0f));
		Scene.Step(0.1f);
		Input.Release();
		Scene.Step(0.1f);
		return table.transform.localPosition.x;
	}

	[Fact]
	public void initFillsColumnsTopToBottomMarksUnlockedAndCounts(){
		ClickableElem[] cells=initTable();
		Assert.Equal(13, cells.Length);
		// The cells fill columns of four from top to bottom at a 1.7 step, so cell 3 is three
		// steps below cell 0 and cell 4 begins the next column.
		Assert.Equal(cells[0].transform.position.y-3*1.7f, cells[3].transform.position.y, 4);
		Assert.Equal(cells[0].transform.position.y, cells[4].transform.position.y, 4);
		Assert.Equal(cells[0].transform.position.x+1.7f, cells[4].transform.position.x, 4);
		Assert.False(cells[2].lockedObject.activeSelf);
		Assert.True(cells[3].lockedObject.activeSelf);
		Assert.Equal("2", cells[0].tasksDoneText.Text);
		// Cells 0 to 2 are unlocked, giving 3 of 13.
		Assert.Equal("3/13", table.unlockedNum.Text);
	}

	[Fact]
	public void setUnlockedUnlocksThatCellAndCountsIt(){
		ClickableElem[] cells=initTable();
		// Car ids are 1-based: id 5 is cells[4].
		s.carsTableScreen.setUnlocked(5);
		Assert.False(cells[4].lockedObject.activeSelf);
		Assert.Equal("4/13", table.unlockedNum.Text);
	}

	[Fact]
	public void updateTasksDoneShowsTheNumberOnThatCell(){
		ClickableElem[] cells=initTable();
		// Car 7 is cells[6], and its neighbour keeps "0".
		table.updateTasksDone(7, 4);
		Assert.Equal("4", cells[6].tasksDoneText.Text);
		Assert.Equal("0", cells[5].tasksDoneText.Text);
	}

	[Fact]
	public void clickOnUnlockedCellOpensTheTaskViewThatHidesWithTheTable(){
		initTable()[2].onClick();
		TaskViewScreen tv=s.taskViewScreen;
		Assert.True(tv.isVisible());
		Assert.Equal(new string[]{"300", "22", "[x] Drive 5 km", "[ ] Collect 10 gums"}, new string[]{tv.moneyText.Text, tv.stampText.Text, tv.taskTexts[0].Text, tv.taskTexts[1].Text});
		s.carsTableScreen.hide();
		// Hiding the table also hides the task view it opened.
		Assert.False(tv.isVisible());
	}

	[Fact]
	public void clickOnLockedCellHidesTheTableAndShowsTheShopOnThatCar(){
		initTable()[9].onClick();
		Assert.False(s.carsTableScreen.isVisible());
		Assert.False(s.taskViewScreen.isVisible());
		Assert.True(s.shopScreen.isVisible());
		// cells[9] is car 10, and the shop is focused on that id.
		Assert.Equal(10, s.shopScreen.focusedCarId);
	}

	[Fact]
	public void dragScrollsTheTableByScrollFactorTimesTheDrag(){
		initTable();
		// Dragging from 1 to 0.7 moves the table -0.6, twice the drag. The world x of 2.4 puts the
		// parent at 3.
		Assert.Equal(-0.6f, drag(1f, 0.7f), 4);
		Assert.Equal(2.4f, table.transform.position.x, 4);
	}

	[Fact]
	public void dragIsClampedAtBothEndsAndAPressOnNothingMovesNothing(){
		initTable();
		// Local x is kept between -1.1 and 0, whatever the drag length.
		Assert.Equal(-1.1f, drag(1f, -5f), 4);
		Assert.Equal(0f, drag(-1f, 5f), 4);
		drag(1f, 0.7f);
		// A press at x 20 hits nothing, so the table stays at -0.6.
		Assert.Equal(-0.6f, drag(20f, 25f), 4);
	}

	[Fact]
	public void buttonedScreenSetsItsButtons(){
		ButtonedScreen b=s.buttonedScreen;
		FreeGiftButton daily=(FreeGiftButton)b.specialOfferButtons[0];
		b.setFreeGiftTime("04:59");
		b.showFreeGift(false);
		b.setNeedMoreForCar(120, 3);
		b.setWaitingForNewCars();
		b.showSpecialOffer(BonusButtonType.DAILY_REWARD, "x2");
		// The fields are read together after all the setters have run.
		Assert.Equal(new string[]{"04:59", "120", "3", "x2"}, new string[]{b.freeGiftButton.valueText.Text, b.newCarButton.needText.Text, b.newCarButton.prizeText.Text, daily.valueText.Text});
		Assert.False(b.freeGiftButton.isActive());
		Assert.True(b.newCarButton.waitForNewCarObject.activeSelf);
		Assert.False(b.newCarButton.isActive());
		Assert.True(daily.gameObject.activeSelf && daily.isActive());
		b.newCarButtonActive(true);
		Assert.True(b.newCarButton.isActive());
		b.showSpecialOffer(BonusButtonType.NONE);
		// BonusButtonType.NONE hides the special offer button that was shown.
		Assert.False(daily.gameObject.activeSelf);
		b.hideBonusButtons(true);
		Assert.False(b.newCarButton.gameObject.activeSelf || b.freeGiftButton.gameObject.activeSelf);
		b.hideBonusButtons(false);
		b.disableFreeGift();
		// disableFreeGift keeps the free gift hidden after hideBonusButtons(false) brings the
		// buttons back.
		Assert.True(b.newCarButton.gameObject.activeSelf);
		Assert.False(b.freeGiftButton.gameObject.activeSelf);
	}

	[Fact]
	public void visibleScreenPulsesEachActiveButtonAtMostOncePerBringTimeout(){
		ButtonedScreen b=s.buttonedScreen;
		b.showFreeGift(false);
		Scene.Step(3f);
		// While the screen is not shown, 3 s of steps leave lastBringIn at -1.
		Assert.Equal(-1f, b.newCarButton.panel.lastBringIn);
		b.show();
		List<float> pulses=new List<float>();
		for(int i=0; i<60; i++){
			Scene.Step(0.1f);
			// Records each new lastBringIn value, with -1 meaning no pulse yet.
			if(b.newCarButton.panel.lastBringIn!=(pulses.Count==0 ? -1f : pulses[pulses.Count-1])){
				pulses.Add(b.newCarButton.panel.lastBringIn);
			}
		}
		// 6 s with at least about 2 s between pulses allows 3 or 4.
		Assert.InRange(pulses.Count, 3, 4);
		for(int i=1; i<pulses.Count; i++){
			Assert.True(pulses[i]-pulses[i-1]>=1.999f);
		}
		// The free gift was set inactive, so it never pulses.
		Assert.Equal(-1f, b.freeGiftButton.panel.lastBringIn);
	}

	[Fact]
	public void callsWithNoSuchButtonDoNothing(){
		ButtonedScreen b=s.buttonedScreen;
		b.newCarButton=null;
		b.freeGiftButton=null;
		b.specialOfferButtons=new BonusButton[0];
		b.show();
		b.showFreeGift(true);
		b.setFreeGiftTime("1");
		b.disableFreeGift();
		b.newCarButtonActive(true);
		b.setWaitingForNewCars();
		b.setNeedMoreForCar(1, 2);
		b.hideBonusButtons(true);
		b.showSpecialOffer(BonusButtonType.DAILY_REWARD, "x2");
		// There are no asserts: the test passes if none of these calls throws with the buttons
		// missing.
		Scene.Step(0.1f);
	}

	[Fact]
	public void inactiveButtonGreysAllButDontMakeBlackAndShowsNeedMore(){
		GumButton g=s.buttonedScreen.newCarButton;
		Renderer[] rends=g.GetComponentsInChildren<Renderer>();
		Material face=rends[0].material;
		Material icon=rends[1].material;
		g.setActive(false);
		// The face renderer gets the engine's transparent material, but the icon keeps its own.
		Assert.Same(s.engine.transparentMaterial, rends[0].material);
		Assert.Same(icon, rends[1].material);
		Assert.True(g.needMoreObject.activeSelf && !g.canPayObject.activeSelf);
		g.setActive(true);
		// Turning the button back on restores the original face material.
		Assert.Same(face, rends[0].material);
		Assert.True(!g.needMoreObject.activeSelf && g.canPayObject.activeSelf);
	}

	[Fact]
	public void buttonThatShouldHideHidesInsteadOfGreying(){
		FreeGiftButton f=s.buttonedScreen.freeGiftButton;
		f.shouldHide=true;
		Material face=f.GetComponentsInChildren<Renderer>()[0].material;
		f.setActive(false);
		Assert.False(f.gameObject.activeSelf);
		// A button set to hide is switched off instead, and its material is left as it was.
		Assert.Same(face, f.GetComponentsInChildren<Renderer>()[0].material);
		f.setActive(true);
		Assert.True(f.gameObject.activeSelf);
	}

	[Fact]
	public void visibleBackgroundShiftsItsTextureAndWrapsPastOne(){
		AnimatedBackground bg=s.background;
		bg.shiftSpeed=0.3f;
		Scene.Step(1f);
		// The offset does not move until the background is shown.
		Assert.Equal(0f, bg.movingRenderer.material.GetTextureOffset("_MainTex").y);
		bg.show();
		Scene.Step(1f);
		Assert.Equal(0.3f, bg.movingRenderer.material.GetTextureOffset("_MainTex").y, 4);
		Scene.Step(3f);
		Vector2 offset=bg.movingRenderer.material.GetTextureOffset("_MainTex");
		// After 4 s the offset reaches 1.2 and wraps to 0.2. x reads 0.08.
		Assert.Equal(0.2f, offset.y, 4);
		Assert.Equal(0.08f, offset.x, 4);
	}
}
