/*
 * Shows a vertically scrollable 3D grid of list items parented to this transform. IEnum_Init,
 * which takes given objects and also sets up the paging bar, and ArrangeItems, which instantiates
 * prefab copies, place the items on the grid with tweens, size a BoxCollider over them, and then
 * switch currentState to Wait. Update handles input only in Wait: a press on a "listContent"
 * object starts a drag, and moving the pointer moves the root. A quick release counts as a tap on
 * the pressed object, while a longer one flings the root with decaying velocity. When no drag is
 * active, the root is eased back inside the min/max y range.
 */
using UnityEngine;
using System.Collections;

public class JList3d : MonoBehaviour
{
	public enum StartAni
	{
		Simple,
		Dynamic
	}
	
	public enum State
	{
		Busy,
		Wait
	}
	
	public StartAni startAni = StartAni.Simple;
	/// <summary>
	/// While Busy, Update ignores all input, so items cannot be dragged or tapped during layout.
	/// </summary>
	public State currentState = State.Busy;
	
	//이 리스트가 화면상에 보여질 준비(처럼 보이는 oval, circle) 완료 되었는지 판단하는 변수
	public bool isListItemsAleadyPrepared = false;
	
	public Camera camera;
	public JList3d_paging manager_paging;
	public float Jlist3D_pos_min_y;
	public float Jlist3D_pos_max_y;
	public int x_count;
	public int y_count;
	public float x_span;
	public float y_span;
	public GameObject[] prefabs_listItem;
	public GameObject[] listItems; //index 0부터 사용할 것! {1,2,3,4}이런식으로 사용금지.
	public JLangObj noImg;
	
	public static JList3d instance; //singleton으로 접근하기 위한 변수.
	
	BoxCollider collider;
	float t = 0;
	GameObject obj_clicked;
	Vector3 pos_firstClicked;
	Vector3 pos_ClickReleased;
	Vector3 listRoot_Pos_Clicked;
	float listRoot_velocity_y; 
	bool isProperClick = false;
	bool isDragging = false;
	Ray ray;
	RaycastHit hit;
	
	void Awake()
	{
		instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	public void ShowList()
	{
		isProperClick = false;
			// Nothing happens unless the items are flagged as prepared and at least one prefab
			// exists.
			if (isListItemsAleadyPrepared == true && prefabs_listItem.Length > 0)
				StartCoroutine(ArrangeItems());
	}
	
	public void Init(GameObject[] objs, int listNo_total, int listNo_perPage, int currentPageNo, int firstPageNo)
	{
		StartCoroutine(IEnum_Init (objs, listNo_total, listNo_perPage,currentPageNo,firstPageNo));
		
	}
	
	public IEnumerator IEnum_Init(GameObject[] objs, int listNo_total, int listNo_perPage, int currentPageNo, int firstPageNo)
	{
		// With no objects, an alert is shown, and confirming it shows the loading popup and loads
		// the "2_Pic" scene asynchronously.
		if(objs.Length > 0)
		{
		currentState = State.Busy;
		
		JUI.instance.ShowLoadingPopup();
		// The root is reset to the top of its scroll range before the new items are placed.
		transform.localPosition = new Vector3(transform.localPosition.x, Jlist3D_pos_min_y, transform.localPosition.z);
		
		manager_paging.Init(listNo_total, listNo_perPage, currentPageNo, firstPageNo);
		
		Hashtable hash_leanTween = new Hashtable();
		hash_leanTween.Add("ease", LeanTweenType.easeOutSine);
		
		yield return new WaitForSeconds(0.25f);
		listItems = new GameObject[objs.Length];
		listItems = objs;
		
		for (int i=0; i<objs.Length; i++)
		{
			listItems[i].transform.parent = transform;
			listItems[i].transform.localScale = Vector3.one;
			
			// Column is i % x_count and row is i / x_count; with x_count 3, x_span 2 and y_span 3,
			// item 4 lands at column 1, row 1, so posX = 2 - 2 = 0 and posY = -3. Column 0 sits at
			// -x_span, which centres a three-column grid on x = 0.
			float posX = (i % x_count) * x_span - x_span;
			float posY = (-(i / x_count)) * y_span;
		
			switch(startAni)
			{
			case StartAni.Simple:
				// Simple mode slides each item in from x = -20, one every 0.05 s; both modes end
				// at z = -5.
				listItems[i].transform.localPosition = new Vector3(-20, posY + 5, 5 - 10);
				LeanTween.moveLocal(listItems[i], new Vector3(posX, posY, 5 - 10), 0.3f);
				
				yield return new WaitForSeconds(0.05f);
				break;
				
			case StartAni.Dynamic:										
				// Dynamic mode starts items at z = -50 and brings them forward while spinning them
				// 1080 degrees, three full turns, one item every 0.1 s.
				listItems[i].transform.localPosition = new Vector3(posX, posY, 5 - 55);
				LeanTween.moveLocal(listItems[i], new Vector3(posX, posY, 5 - 10), 0.3f);
				
				LeanTween.rotateY(listItems[i], 1080, 0.9f,hash_leanTween);
				
				yield return new WaitForSeconds(0.1f);
				break;
			}			
			
		}
		
		// A BoxCollider already on the root is reused.
		collider = gameObject.GetComponent<BoxCollider>();
		if(collider == null)
		{
			collider = gameObject.AddComponent<BoxCollider>();
		}
		
		// Row count is rounded up: 7 items with x_count 3 give 3 rows.
		y_count = Mathf.CeilToInt((float)listItems.Length / x_count);
		collider.size = new Vector3(x_span * x_count, y_count * y_span, .1f);
		// The centre puts the collider's top half a row above row 0: with y_count 3 and y_span 3,
		// size.y is 9 and the centre is -3, so it spans from -7.5 to 1.5.
		collider.center = new Vector3(0 , -collider.size.y*0.5f+y_span*0.5f, -4.8f);
		int totalPage = Mathf.CeilToInt((float)listNo_total/listNo_perPage);
		if (totalPage >= 2)
		{
			// Scrolling may go to (y_count - 2) rows plus a margin of 5.5 when a paging bar is
			// present (two or more pages) or 2.5 otherwise, and never below min. For example, 3
			// rows with y_span 3 and min 0 give 3 + 5.5 = 8.5.
			Jlist3D_pos_max_y = Mathf.Max (Jlist3D_pos_min_y, (y_count - 2) * y_span + 5.5f);
		}
		else
		{
			Jlist3D_pos_max_y = Mathf.Max (Jlist3D_pos_min_y, (y_count - 2) * y_span + 2.5f);
		}
		
		
		JUI.instance.HideLoadingPopup();
		
		// isDragging stays true until the first mouse release, so inertia and bounds easing stay
		// off until then.
		isDragging = true;
		currentState = State.Wait;
		}
		else
		{
			JUI.instance.ShowAlert(" ", noImg.GetString(), () => 
			{
			JUI.instance.ShowLoadingPopup();
			Application.LoadLevelAsync("2_Pic");	
			});
			
		}
	}
	
	/// <summary>
	/// Uses the same grid and Dynamic animation as IEnum_Init, but builds fresh copies of the
	/// prefabs and leaves the scroll limits as they were.
	/// </summary>
	IEnumerator ArrangeItems()
	{
		JUI.instance.ShowLoadingPopup();
		Hashtable hash_leanTween = new Hashtable();
		
		hash_leanTween.Add("ease", LeanTweenType.easeOutSine);
		
		currentState = State.Busy;
		
		// A new array is built on each call, sized to the prefab list.
		listItems = new GameObject[prefabs_listItem.Length];
		
		
		
		//listItems 와 prefabs_listItems는 동일하다. 단 prefabs_listItem은 시점에 (씬에들어갈때) 복사돼 들어가는 것이 다르다.
		for (int i=0; i<prefabs_listItem.Length; i++)
		{
			listItems[i] = Instantiate(prefabs_listItem[i]) as GameObject;
			
			listItems[i].transform.parent = transform;
			listItems[i].transform.localScale = Vector3.one;
			
			float posX = (i % x_count) * x_span - x_span;
			float posY = (-(i / x_count)) * y_span;
		
			listItems[i].transform.localPosition = new Vector3(posX, posY, 5 - 55);			
			LeanTween.moveLocal(listItems[i], new Vector3(posX, posY, 5 - 10), 0.3f);
			LeanTween.rotateY(listItems[i], 1080, 0.9f,hash_leanTween);
			
			
			yield return new WaitForSeconds(0.1f);
		}
		
		collider = gameObject.GetComponent<BoxCollider>();
		if(collider == null)
			collider = gameObject.AddComponent<BoxCollider>();
		y_count = Mathf.CeilToInt((float)listItems.Length / x_count);
		collider.size = new Vector3(x_span * x_count, y_count * y_span, .1f);
		collider.center = new Vector3(0 , -collider.size.y*0.5f+y_span*0.5f, -4.8f);
		
		JUI.instance.HideLoadingPopup();
		
		currentState = State.Wait;
	}
	
	void Update ()
	{
		switch (currentState)
		{
		case State.Busy: break;
		case State.Wait:			
			if(Input.GetMouseButtonDown(0))
			{				
				// t measures how long the pointer is held over list content; it restarts on every
				// press.
				t = 0;
				// The ray comes from Camera.main, not from the camera field, and reaches at most
				// 100 units.
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
	
				if(Physics.Raycast(ray, out hit, 100))
				{	
					// Only a hit tagged "listContent" arms a drag and a tap; another hit disarms
					// them.
					if(hit.transform.tag == "listContent")
					{
						obj_clicked = hit.transform.gameObject;
						pos_firstClicked = Input.mousePosition;
						listRoot_Pos_Clicked = transform.position;
						isDragging = true;
						
						isProperClick = true;
					}
					else
					{
						isProperClick = false;
						obj_clicked = null;
					}
				}
				else
				{
					// A press that hits nothing clears only obj_clicked and leaves isProperClick
					// as it was.
					obj_clicked = null;
				}
			}
			
			if(Input.GetMouseButton(0))
			{
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
	
				if(Physics.Raycast(ray, out hit, 100))
				{	
					if(hit.transform.tag == "listContent")
					{
						if (isProperClick)
						{
							// Hold time grows only while the pointer stays over list content with
							// an armed press.
							t += Time.deltaTime;
							// The root follows the pointer at 0.002 world units per pixel from the
							// press point, so a 500 px drag upward raises it by 1.0.
							transform.position = new Vector3(transform.position.x, 
						                                 listRoot_Pos_Clicked.y + (Input.mousePosition.y - pos_firstClicked.y) * 0.002f,
						                                 transform.position.z);
						}
						else
						{
							print ("jList3d InputMonitor - not proper Click : before all jList3d prepared");
						}
					}
					else
					{
					}
				}
				
				else
				{
					
				}
			}
			
			if(Input.GetMouseButtonUp(0))
			{
				isDragging = false;
				pos_ClickReleased = Input.mousePosition;
				// Fling speed is the pixel distance divided by the hold time, times 0.00004,
				// clamped to ±0.03 per frame: 300 px in 0.2 s gives 0.06, clamped to 0.03. When t
				// is 0, the previous velocity is kept.
				if(t != 0)
					listRoot_velocity_y = Mathf.Clamp((pos_ClickReleased.y - pos_firstClicked.y) / t * 0.00004f, -0.03f, 0.03f); //수치 조절위주 하드코딩 ㅡ.,ㅡ;;
				
				// A release with under 0.13 s of hold time counts as a tap and calls
				// RunMethodOnClick on the pressed object, if it has a JInputReciever.
				if(t < 0.13f)
				{
					print ("normal clicked!");
					
					if (obj_clicked && obj_clicked.GetComponent<JInputReciever>() != null)
					{
						obj_clicked.GetComponent<JInputReciever>().RunMethodOnClick();
					}
					else
					{
						
					}
				}
				
				else
				{
					t = 0;
				}				
			}
			
			if(!isDragging)
			{
				// Inertia applies only while the local y lies within [min, max]. Upward speed
				// loses 0.05 per second, so 0.03 runs out after 0.6 s.
				if(transform.localPosition.y >= Jlist3D_pos_min_y)
				{		
				if(transform.localPosition.y <= Jlist3D_pos_max_y)
				{	

				    if(listRoot_velocity_y > 0.0001f)	
					{
					transform.position = new Vector3(transform.position.x, transform.position.y + listRoot_velocity_y , transform.position.z);
					listRoot_velocity_y = Mathf.Max(0f, listRoot_velocity_y - Time.deltaTime * 0.05f);
					}
					else if(listRoot_velocity_y < -0.0001f)
					{
						// Downward inertia keeps going only while the local y is at least 8.5.
						if(transform.localPosition.y >= 8.5f)	
						{
							transform.position = new Vector3(transform.position.x, transform.position.y + listRoot_velocity_y, transform.position.z);
							listRoot_velocity_y = Mathf.Min(0f, listRoot_velocity_y + Time.deltaTime * 0.05f);
						}
					}
				}	
				}
				
				// Each frame closes 12% of the gap to the bound, so the return slows as it nears
				// the edge. Snapping to the bound also sets x and z to 0.
				if (transform.localPosition.y < Jlist3D_pos_min_y)
				{
					transform.localPosition +=  new Vector3(0, (Jlist3D_pos_min_y - transform.localPosition.y), 0) * 0.12f;
				
					if(transform.localPosition.y >= Jlist3D_pos_min_y)
					{
						transform.localPosition = new Vector3 (0,Jlist3D_pos_min_y,0);
					}
				}
				
				// Same easing as below, mirrored for the upper bound.
				if (transform.localPosition.y > Jlist3D_pos_max_y)
				{
					transform.localPosition += new Vector3(0, (Jlist3D_pos_max_y - transform.localPosition.y), 0) * 0.12f;
	
					if(transform.localPosition.y <= Jlist3D_pos_max_y)
					{
						transform.localPosition = new Vector3 (0,Jlist3D_pos_max_y,0);
					}
				}			
			}		
			
			break;	
		}
	}
	
	void OnEnable()
	{
	}
}
