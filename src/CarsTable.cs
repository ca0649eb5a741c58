/*
 * Builds a horizontally scrollable grid of car entries, one per car prefab, and shows how many are
 * unlocked. init lays the entries out column by column, with rows entries per column, and derives
 * the scroll limits from the first and last entry. handleTouch then drags the whole table along x
 * while the pointer hits the scroll layer.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarsTable : MonoBehaviour {

	public Camera guiCamera;
	public Transform topPositionCenter;
	public Transform referencedPosition;
	public GameObject itemPrefab;

	/// <summary>
	/// Scroll raycasts hit only layer 23.
	/// </summary>
	protected int touchScrollMask=1<<23;
	protected float scrollFactor=2f;
	protected float startPX;
	protected float startListX;
	protected float minLX;
	protected float maxLX;
	private float xdiff;

	protected float xhalf;
	protected float yhalf;

	protected int currentSelectedId=-1;
	protected ShopScreen shopScr;

	protected List<ClickableElem> elems;

	protected GameEngine gameEngine;

	public SpriteText unlockedNum;

	protected float xPosDiff=1.7f;
	protected float yPosDiff=1.7f;

	public TaskViewScreen taskViewScreen;

	protected int columns=3;
	protected int rows=4;

	private float leftDiff=0.3f;

	private float addMargin=4f;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void init(){
		xhalf=xPosDiff/2f;
		yhalf=yPosDiff/2f;
		Vector3 calcDiff=new Vector3(0f, -yPosDiff, 0f);
		gameEngine=GameEngine.getInstance();
		// Starts at the top-center point moved left by columns/2 column widths, moved back right
		// half a width when columns is even, then moved left by leftDiff more. With 3 columns that
		// is 1.7 + 0.3 = 2.0 units left.
		Vector3 start=topPositionCenter.position-(columns/2)*xPosDiff*Vector3.right+((columns+1)%2)*xhalf*Vector3.right-Vector3.right*leftDiff;
		Vector3 pos=start;
		int num=0;
		elems=new List<ClickableElem>();
		int unlocked=0;
		for(int i=0; i<gameEngine.carPrefabs.Length; i++){
			GameObject go=(GameObject)Instantiate(itemPrefab, pos, Quaternion.identity);
			go.transform.parent=transform;
			ClickableElem elem=go.GetComponent<ClickableElem>();
			elems.Add(elem);
			bool tunlocked=gameEngine.isCarUnlocked(gameEngine.carPrefabs[i].carId);
			if(tunlocked){
				unlocked++;
			}
			int tasksDone=gameEngine.getDoneTasksNumberForCar(gameEngine.carPrefabs[i].carId);
			elem.init(gameEngine.carPrefabs[i].gameObject, tunlocked, tasksDone, this);
			// After every rows entries the layout moves to the top of the next column; otherwise
			// it steps down one row. With rows=4, entries 0–3 fill column 0 and entry 4 starts
			// column 1.
			if((i+1)%rows==0){
				num++;
				pos=start+Vector3.right*xPosDiff*num;
			}
			else{
				pos+=calcDiff;
			}
		}

		// Later columns lie to the right, so dist is negative. minLX sits left of the start by the
		// grid width less addMargin, and maxLX is the start, so the table only scrolls left of
		// where it begins.
		float dist=elems[0].transform.position.x-elems[elems.Count-1].transform.position.x;
		maxLX=transform.localPosition.x;
		minLX=transform.localPosition.x+dist+addMargin;
		Debug.Log ("Min y : "+minLX+" "+maxLX);

		unlockedNum.Text=unlocked+"/"+gameEngine.carPrefabs.Length;
	}

	public void setUnlocked(int id){
		int unlocked=0;
		for(int i=0; i<elems.Count; i++){
			if(elems[i].getCarId()==id){
				elems[i].setUnlocked();
			}
			if(elems[i].isActive()){
				unlocked++;
			}
		}
		unlockedNum.Text=unlocked+"/"+gameEngine.carPrefabs.Length;
	}

	public void updateTasksDone(int carId, int num){
		for(int i=0; i<elems.Count; i++){
			if(elems[i].getCarId()==carId){
				elems[i].updateForTasksDone(num);
			}
		}
	}

	public void showTasksDetails(int carId){
		GameEngine ge=GameEngine.getInstance();
		List<TaskData> td=ge.getTasks(carId);
		Train tp=ge.getCarPrefab(carId);
		taskViewScreen.init(tp.moneyForTasks, carId, tp.getStampId(), td);
		taskViewScreen.show();
	}

	public void openShop(int carId){
		GameEngine ge=GameEngine.getInstance();
		ge.focusInShop(carId);
	}

	protected void resetInput(){
	}

	public void handleTouch(){
		if(Input.GetMouseButtonDown(0)){
			Ray ray = guiCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(ray, out hit, 100, touchScrollMask)){
				startPX=hit.point.x;
				startListX=transform.localPosition.x;
			}
			else{
				resetInput();
			}
		}
		if(Input.GetMouseButton(0)){
			Ray ray = guiCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, 100, touchScrollMask)){
				// The drag offset is the pointer's x movement since the press times scrollFactor,
				// clamped so the table stays between minLX and maxLX; a 1-unit drag moves the
				// table 2 units.
				xdiff=(hit.point.x-startPX)*scrollFactor;
				if(startListX+xdiff<minLX){
					xdiff=minLX-startListX;
				}
				else if(startListX+xdiff>maxLX){
					xdiff=maxLX-startListX;
				}
				transform.localPosition=new Vector3(startListX+xdiff, transform.localPosition.y, transform.localPosition.z);
				
			}
			else{
				resetInput();
			}
		}
		else if(Input.GetMouseButtonUp(0)){
			resetInput();
		}
	}
}
