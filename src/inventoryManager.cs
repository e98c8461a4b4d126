/*
 * Builds the inventory screen: sizes the grid to the screen shape, then adds one prefab panel per
 * saved entry, showing the sprite from Resources/ALL under that name and the text before its first
 * '-'.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;

public class inventoryManager : MonoBehaviour {
	public GameObject panelPrefab;
	public GameObject holderPanel;
	public Canvas canvas;
	public Camera camera1;
	public Sprite fourbythree;
	public Sprite other;
	public GameObject holder;
	
	
	// Start is called before the first frame update
	void Start() {
		Debug.Log(camera1.aspect);
		if(camera1.aspect > 700f/1000f){
			canvas.GetComponent<Image>().sprite = fourbythree;
			// Above 0.7 width-to-height gets four columns, otherwise three.
			holder.GetComponent<GridLayoutGroup>().constraintCount = 4;
		}else{
			canvas.GetComponent<Image>().sprite = other;
			holder.GetComponent<GridLayoutGroup>().constraintCount = 3;
		}
		List<string> stringList = PlayerPrefsX.GetStringArray("inventory").ToList();
		
		// Duplicates each get their own panel; an empty list leaves the grid empty.
		foreach (var item in stringList)
		{
			GameObject panel = Instantiate(panelPrefab);
			Sprite sprite = Resources.Load<Sprite>("ALL/"+item);
			panel.GetComponent<Image>().sprite = sprite;
			
			string[] parts = item.Split('-');
			this.name = parts.First();
			
			panel.GetComponentInChildren<Text>().text = this.name;
			// false keeps the prefab's local layout rather than its world position.
			panel.transform.SetParent(holderPanel.transform, false);
			
		}
    }

    // Update is called once per frame
    void Update() {
        
    }
	
	public void menuClicked(){
		SceneManager.LoadScene("pubg");
	}
}
