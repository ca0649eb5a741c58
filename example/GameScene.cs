/*
 * Builds the example's scene in code. It clears the Scene, seeds Random, then creates each object
 * through place or add and links the components' fields. Templates sit under one inactive Prefabs
 * object, so their MonoBehaviours get no Awake, Start or Update there. button and decoration build
 * the parts that bonus buttons and decorations share. Build it before anything else uses the
 * scene, since Scene.Clear drops all earlier objects and coroutines and resets time and input.
 */
using UnityEngine;
using PathologicalGames;
using Spine.Unity;

/// <summary>
/// Unity's part, done in code: the objects, components and fields that the scene file holds.
/// </summary>
public class GameScene {

	public GameEngine engine;
	public CarsTableScreen carsTableScreen;
	public TaskViewScreen taskViewScreen;
	public ShopScreen shopScreen;
	public ButtonedScreen buttonedScreen;
	public AnimatedBackground background;
	public Transform topLeft, bottomRight;
	public Ship ship;
	public ShipAnimated animatedShip;
	// Waits inactive until the game sends it across.
	public Cloud cloud;
	public SoundEngine soundEngine;
	public SpawnPool decorsPool;
	public Island island;
	public DecorationPlacement placement;

	// Prefabs lie under an inactive object, out of the running scene, as assets do.
	Transform prefabs;

	public GameScene(int seed=2){
		Scene.Clear();
		Random.InitState(seed);
		prefabs=place("Prefabs", null, Vector3.zero);
		// Deactivated before anything goes under it, because AddComponent wakes a MonoBehaviour
		// only when its object is active in the hierarchy. Scene.Step also skips inactive objects.
		prefabs.gameObject.SetActive(false);

		// Added at the root while active, so its Awake runs at once and GameEngine.getInstance
		// returns it from here on.
		engine=add<GameEngine>("GameEngine", null);
		engine.transparentMaterial=new Material{name="transparent"};
		engine.followCamera=add<Camera>("FollowCamera", null);
		engine.carPrefabs=new Train[13];
		for(int i=0; i<engine.carPrefabs.Length; i++){
			// Car i+1 gets id i+1, money 100·(i+1) and stamp 20+i, so Car1 has id 1, money 100 and
			// stamp 20. Its tasks list is already empty rather than null, because AddComponent
			// fills null public lists.
			Train car=engine.carPrefabs[i]=add<Train>("Car"+(i+1), prefabs);
			car.carId=i+1;
			car.moneyForTasks=100*(i+1);
			car.stampId=20+i;
			// Task one is done for even i and task two when i divides by 3. So car 1 has both
			// done, car 2 none, and car 4 only the second.
			car.tasks.Add(new TaskData{text="Drive 5 km", done=i%2==0});
			car.tasks.Add(new TaskData{text="Collect 10 gums", done=i%3==0});
		}
		engine.unlockedCars.AddRange(new int[]{1, 2, 3});

		carsTableScreen=engine.carsTableScreen=add<CarsTableScreen>("CarsTableScreen", null);
		carsTableScreen.transform.position=new Vector3(3f, 0f, 0f);
		CarsTable table=carsTableScreen.carsTable=add<CarsTable>("CarsTable", carsTableScreen.transform);
		table.guiCamera=add<Camera>("GuiCamera", null);
		table.guiCamera.transform.position=new Vector3(0f, 0f, -10f);
		table.topPositionCenter=place("TopCenter", table.transform, new Vector3(0f, 3f, 0f));
		table.unlockedNum=add<SpriteText>("UnlockedNum", carsTableScreen.transform);
		// A template under Prefabs whose lock and text are its children, so a copy made by
		// Instantiate gets fields pointing at its own lock and text.
		ClickableElem cell=add<ClickableElem>("Cell", prefabs);
		cell.lockedObject=place("Lock", cell.transform, Vector3.zero).gameObject;
		cell.tasksDoneText=add<SpriteText>("TasksDone", cell.transform);
		table.itemPrefab=cell.gameObject;
		BoxCollider scroll=add<BoxCollider>("ScrollArea", carsTableScreen.transform);
		// Raycast centres the box on its world position (3, 0, 0), giving x from -7 to 13 and y
		// from -5 to 5. A ray from the gui camera at z = -10 meets its near face at distance 9.5.
		scroll.size=new Vector3(20f, 10f, 1f);
		// A ray hits it only when layerMask has bit 23 set, that is 1 << 23.
		scroll.gameObject.layer=23;
		taskViewScreen=table.taskViewScreen=add<TaskViewScreen>("TaskViewScreen", null);
		taskViewScreen.moneyText=add<SpriteText>("Money", taskViewScreen.transform);
		taskViewScreen.stampText=add<SpriteText>("Stamp", taskViewScreen.transform);
		taskViewScreen.taskTexts=new SpriteText[]{add<SpriteText>("Task1", taskViewScreen.transform), add<SpriteText>("Task2", taskViewScreen.transform)};
		taskViewScreen.hide();
		shopScreen=engine.shopScreen=add<ShopScreen>("ShopScreen", null);
		shopScreen.hide();

		buttonedScreen=add<ButtonedScreen>("ButtonedScreen", null);
		// button parents to buttonedScreen's transform, so buttonedScreen must be assigned before
		// this call.
		GumButton newCar=buttonedScreen.newCarButton=button<GumButton>("NewCarButton");
		newCar.needText=add<SpriteText>("Need", newCar.transform);
		newCar.prizeText=add<SpriteText>("Prize", newCar.transform);
		newCar.waitForNewCarObject=place("WaitForNewCars", newCar.transform, Vector3.zero).gameObject;
		newCar.waitForNewCarObject.SetActive(false);
		FreeGiftButton gift=buttonedScreen.freeGiftButton=button<FreeGiftButton>("FreeGiftButton");
		gift.valueText=add<SpriteText>("Value", gift.transform);
		FreeGiftButton daily=button<FreeGiftButton>("DailyRewardButton");
		daily.type=BonusButtonType.DAILY_REWARD;
		daily.valueText=add<SpriteText>("Value", daily.transform);
		buttonedScreen.specialOfferButtons=new BonusButton[]{daily};

		background=add<AnimatedBackground>("Background", null);
		background.movingRenderer=add<Renderer>("Sea", background.transform);
		background.movingRenderer.material=new Material{name="sea"};
		background.horizontalFactor=0.02f;

		topLeft=place("TopLeft", null, new Vector3(-10f, 5f, 0f));
		bottomRight=place("BottomRight", null, new Vector3(10f, -5f, 0f));
		ship=add<Ship>("Ship", null);
		ship.vertSpeed=0.1f;
		ship.maxScale=1.5f;
		ship.identityItems=new Transform[]{place("Flag", ship.transform, new Vector3(0f, 1f, 0f))};
		animatedShip=add<ShipAnimated>("AnimatedShip", null);
		animatedShip.skeletons=new SkeletonAnimation[]{add<SkeletonAnimation>("Sails", animatedShip.transform)};
		cloud=add<Cloud>("Cloud", null);
		cloud.transform.position=new Vector3(0f, 4f, 0f);
		cloud.gameObject.SetActive(false);

		soundEngine=add<SoundEngine>("SoundEngine", null);
		soundEngine.audioSource=soundEngine.gameObject.AddComponent<AudioSource>();
		// playClip indexes this array directly, so only indices 0 to 7 are valid.
		soundEngine.additionalEfects=new AudioClip[8];
		for(int i=0; i<soundEngine.additionalEfects.Length; i++){
			soundEngine.additionalEfects[i]=new AudioClip{name="effect"+i};
		}

		decorsPool=add<SpawnPool>("Decors", null);
		island=add<Island>("Island", null);
		island.transform.position=new Vector3(0f, -2f, 1f);
		placement=add<DecorationPlacement>("DecorationPlacement", island.transform);
		island.placements=new DecorationPlacement[]{placement};
		// area sets world positions, so under the placement at (0, -2, 1), area(-2, 0) gets local
		// position (-2, 2, -1).
		placement.areas=new PlacementArea[]{area(-2f, 0f), area(2f, 1f), area(-2.5f, 3f), area(2.5f, 4f)};
		AnimatedDecoration windmill=decoration<AnimatedDecoration>("Windmill");
		windmill.panels=new UIPanel[]{windmill.sprite.GetComponent<UIPanel>()};
		windmill.clip=windmill.gameObject.AddComponent<Animator>();
		windmill.stateName="Turn";
		placement.decorsPrefabs=new Decoration[]{decoration<Decoration>("Palm"), windmill};
		placement.initialDecorsPrefabs=new Decoration[]{decoration<Decoration>("Rock")};
		placement.initialDecorsDiff=2;
		placement.maxDecorations=3;
	}

	static T add<T>(string name, Transform parent) where T : Component, new(){
		// The component is added after parenting, so whether a MonoBehaviour wakes now depends on
		// the whole parent chain being active.
		return place(name, parent, Vector3.zero).gameObject.AddComponent<T>();
	}

	static Transform place(string name, Transform parent, Vector3 localPosition){
		Transform t=new GameObject(name).transform;
		// The parent is set first because the parent setter keeps the world position. Setting
		// localPosition afterwards is what makes the offset relative to the parent.
		t.parent=parent;
		t.localPosition=localPosition;
		return t;
	}

	/// <summary>
	/// Builds the parts bonus buttons share: a panel, a shown CanPay object, a hidden NeedMore
	/// object, and Face and Icon renderers. Only the icon goes into dontMakeBlack. Face is added
	/// first, so it is the first Renderer found in children.
	/// </summary>
	T button<T>(string name) where T : BonusButton, new(){
		T b=add<T>(name, buttonedScreen.transform);
		b.panel=add<UIPanel>("Panel", b.transform);
		b.canPayObject=place("CanPay", b.transform, Vector3.zero).gameObject;
		b.needMoreObject=place("NeedMore", b.transform, Vector3.zero).gameObject;
		b.needMoreObject.SetActive(false);
		add<Renderer>("Face", b.transform).material=new Material{name=name+" face"};
		Renderer icon=add<Renderer>("Icon", b.transform);
		icon.material=new Material{name=name+" icon"};
		b.dontMakeBlack.Add(icon);
		return b;
	}

	PointPlacement area(float x, float y){
		PointPlacement a=add<PointPlacement>("Area", placement.transform);
		a.transform.position=new Vector3(x, y, 0f);
		return a;
	}

	T decoration<T>(string name) where T : Decoration, new(){
		T d=add<T>(name, prefabs);
		d.sprite=add<PackedSprite>("Sprite", d.transform);
		d.sprite.SetSize(1f, 1f);
		d.sprite.gameObject.AddComponent<UIPanel>();
		d.sprite.gameObject.SetActive(false);
		d.modelTr=d.sprite.transform;
		d.hasSound=true;
		d.playTimeout=0.3f;
		return d;
	}
}
