/*
 * Shows a box of ten buttons, each of which swaps the displayed model for another prefab. A click
 * destroys every object tagged "Finish", instantiates the matching prefab from ListaPrefInst at
 * the world origin with no rotation, tags the copy "Finish" so the next click can find it, and
 * adds Rotate so it spins. The "Finish" tag is the only state linking one click to the next.
 * ListaPrefInst needs at least ten entries, since button n reads index n-1.
 */
using UnityEngine;

public class GUIController : MonoBehaviour {

	/// <summary>
	/// Filled in the Inspector; element 0 belongs to "Modello 1" and element 9 to "Modello 10".
	/// </summary>
	public GameObject[] ListaPrefInst;
	/// <summary>
	/// Scratch holder for the search result, overwritten on every click.
	/// </summary>
	GameObject[] ListPrefab;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// OnGUI can run several times per frame, but GUI.Button returns true on only one event per
	/// click, so each click replaces the model once.
	/// </summary>
	void OnGUI(){
		
		// The box spans y 10 to 350; button n sits at y = 40 + 30*(n-1), so the tenth starts at
		// 310 and ends at 330, inside the box.
		GUI.Box (new Rect (10, 10, 100, 340), "Modelli");
		
		// Make the first button. If it is pressed, the current model is replaced by model 1
		if(GUI.Button (new Rect (20, 40, 80, 20), "Modello 1")) {
			ListPrefab = GameObject.FindGameObjectsWithTag("Finish");
			// Destroy takes effect at the end of the frame, so the new copy is never among the
			// objects found here.
			for(int i = 0;i < ListPrefab.Length;i++) Destroy(ListPrefab[i]);
			GameObject Obj = Instantiate(ListaPrefInst[0], Vector3.zero, Quaternion.identity);
			// Unity throws when assigning a tag that is not defined in the Tag Manager, so
			// "Finish" must exist there.
			Obj.tag = "Finish";
			// Rotate spins the copy around the world up axis, 35 degrees per second by default.
			Obj.AddComponent<Rotate>();
		}
		
		// Make the second button.
		if(GUI.Button (new Rect (20, 70, 80, 20), "Modello 2")) {
			ListPrefab = GameObject.FindGameObjectsWithTag("Finish");
			for(int i = 0;i < ListPrefab.Length;i++) Destroy(ListPrefab[i]);
			GameObject Obj = Instantiate(ListaPrefInst[1], Vector3.zero, Quaternion.identity);
			Obj.tag = "Finish";
			Obj.AddComponent<Rotate>();
		}

		// Make the third button.
		if(GUI.Button (new Rect (20, 100, 80, 20), "Modello 3")) {
			ListPrefab = GameObject.FindGameObjectsWithTag("Finish");
			for(int i = 0;i < ListPrefab.Length;i++) Destroy(ListPrefab[i]);
			GameObject Obj = Instantiate(ListaPrefInst[2], Vector3.zero, Quaternion.identity);
			Obj.tag = "Finish";
			Obj.AddComponent<Rotate>();
		}

		// Make the fourth button.
		if(GUI.Button (new Rect (20, 130, 80, 20), "Modello 4")) {
			ListPrefab = GameObject.FindGameObjectsWithTag("Finish");
			for(int i = 0;i < ListPrefab.Length;i++) Destroy(ListPrefab[i]);
			GameObject Obj = Instantiate(ListaPrefInst[3], Vector3.zero, Quaternion.identity);
			Obj.tag = "Finish";
			Obj.AddComponent<Rotate>();
		}

		// Make the fifth button.
		if(GUI.Button (new Rect (20, 160, 80, 20), "Modello 5")) {
			ListPrefab = GameObject.FindGameObjectsWithTag("Finish");
			for(int i = 0;i < ListPrefab.Length;i++) Destroy(ListPrefab[i]);
			GameObject Obj = Instantiate(ListaPrefInst[4], Vector3.zero, Quaternion.identity);
			Obj.tag = "Finish";
			Obj.AddComponent<Rotate>();
		}

		// Make the sixth button.
		if(GUI.Button (new Rect (20, 190, 80, 20), "Modello 6")) {
			ListPrefab = GameObject.FindGameObjectsWithTag("Finish");
			for(int i = 0;i < ListPrefab.Length;i++) Destroy(ListPrefab[i]);
			GameObject Obj = Instantiate(ListaPrefInst[5], Vector3.zero, Quaternion.identity);
			Obj.tag = "Finish";
			Obj.AddComponent<Rotate>();
		}

		// Make the seventh button.
		if(GUI.Button (new Rect (20, 220, 80, 20), "Modello 7")) {
			ListPrefab = GameObject.FindGameObjectsWithTag("Finish");
			for(int i = 0;i < ListPrefab.Length;i++) Destroy(ListPrefab[i]);
			GameObject Obj = Instantiate(ListaPrefInst[6], Vector3.zero, Quaternion.identity);
			Obj.tag = "Finish";
			Obj.AddComponent<Rotate>();
		}

		// Make the eighth button.
		if(GUI.Button (new Rect (20, 250, 80, 20), "Modello 8")) {
			ListPrefab = GameObject.FindGameObjectsWithTag("Finish");
			for(int i = 0;i < ListPrefab.Length;i++) Destroy(ListPrefab[i]);
			GameObject Obj = Instantiate(ListaPrefInst[7], Vector3.zero, Quaternion.identity);
			Obj.tag = "Finish";
			Obj.AddComponent<Rotate>();
		}

		// Make the ninth button.
		if(GUI.Button (new Rect (20, 280, 80, 20), "Modello 9")) {
			ListPrefab = GameObject.FindGameObjectsWithTag("Finish");
			for(int i = 0;i < ListPrefab.Length;i++) Destroy(ListPrefab[i]);
			GameObject Obj = Instantiate(ListaPrefInst[8], Vector3.zero, Quaternion.identity);
			Obj.tag = "Finish";
			Obj.AddComponent<Rotate>();
		}
		
		// Make the tenth button.
		if(GUI.Button (new Rect (20, 310, 80, 20), "Modello 10")) {
			ListPrefab = GameObject.FindGameObjectsWithTag("Finish");
			for(int i = 0;i < ListPrefab.Length;i++) Destroy(ListPrefab[i]);
			GameObject Obj = Instantiate(ListaPrefInst[9], Vector3.zero, Quaternion.identity);
			Obj.tag = "Finish";
			Obj.AddComponent<Rotate>();
		}

	}

}
