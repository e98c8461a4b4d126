/*
 * Runs a key-paid crate scene whose prizes are the sprites in a Resources folder named after the
 * scene in upper case. Start fills the item panels from those sprites and decorates four
 * placeholders; spin spends a key and restarts the animation; decideItem picks the prize, saves it
 * and shifts the strip; itemPicked shows it; confirm snaps the strip back and re-enables spinning.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class controller : MonoBehaviour {
	public Animator anim;
	public GameObject recievePanel;
	public GameObject recieveImage;
	public Text recieveText;
	public GameObject holderPanel;
	public GameObject itemsPanel;

	public List<GameObject> objectList; // for children objects
	public Object[] spriteListAviator; // for knowing all images under holder
	public List<Sprite> spriteListAviator2; // converting object array to sprite array
	public List<string> spriteStringList; // to determining child strings just as same as spriteListAviator2
	public Sprite spriteImage; // item image
	public string spriteString; // item string
	public int itemNumber; // for choosing random item
	
	public int keyCount;
	public Text keyText;
	public Button spinButton;
	public GameObject notEnoughKeyText;
	public Text titleText;
	
	public List<GameObject> placeholderList; // for changing placeholders except for item parent
	
	public Canvas canvas;
	public Camera camera1;
	public Sprite fourbythree;
	public Sprite other;
	
	private void Start() {
		Debug.Log(camera1.aspect);
		// aspect is width over height, so 768x1024 (0.75) takes fourbythree and 1080x1920 (0.5625)
		// takes other.
		if(camera1.aspect > 700f/1000f){
			canvas.GetComponent<Image>().sprite = fourbythree;
		}else{
			canvas.GetComponent<Image>().sprite = other;
		}
		findObjects();
		holderPanel.SetActive(false);
		spinButton.enabled = true;
		notEnoughKeyText.SetActive(false);
		titleText.text = SceneManager.GetActiveScene().name.ToUpper() + " CRATE";
		
		// additional images for animation's beginning
		placeholderList.Add(GameObject.Find("PLACE (1)"));
		placeholderList.Add(GameObject.Find("HOLDER (1)"));
		placeholderList.Add(GameObject.Find("PLACE"));
		placeholderList.Add(GameObject.Find("HOLDER"));
		foreach (GameObject placeholder in placeholderList)
		{
			// Indexes 2 to 9 need at least ten panels and sprites, already filled by findObjects
			// above.
			int randomItem = Random.Range(2,10);
			placeholder.GetComponent<Image>().sprite = spriteListAviator2[randomItem];
			placeholder.GetComponentInChildren<Text>().text = spriteStringList[randomItem];
		}
	}
	
	private void Update(){
		// Re-read every frame so keys added elsewhere, such as the rewarded ad's +5, show at once.
		keyCount = PlayerPrefs.GetInt("keyCount");
		keyText.text = keyCount.ToString();
	}
	
	public void itemPicked(){
		recievePanel.SetActive(true);
		holderPanel.SetActive(true);
		recieveImage.gameObject.GetComponent<Image>().sprite = spriteImage;
		recieveText.text = spriteString;
	}
	
	public void confirm(){
		holderPanel.SetActive(false);
		transform.parent.transform.DOLocalMove(new Vector2(0,0),0.0f);
		spinButton.enabled = true;
	}
	
	public void spin(){
		// Only zero blocks a spin; the key is taken as the animation starts.
		if(keyCount!=0){
			anim.Play("default animation");
			transform.parent.gameObject.transform.DOLocalMove(new Vector2(0,0),0.0f);
			spinButton.enabled = false;
			PlayerPrefs.SetInt("keyCount", keyCount-1);
		}else{
			notEnoughKeyText.SetActive(true);
		}
	}

	public void back(){
		SceneManager.LoadScene("pubg");
	}
	
	private void decideItem(){
		itemNumber = Random.Range(0, spriteListAviator2.Count);
		// The offset is 75 per item, so item 4 passes 300.
		transform.parent.gameObject.GetComponent<translatePanel>().translateItemPanel(itemNumber * 75);
		spriteImage = spriteListAviator2[itemNumber];
		spriteString = spriteStringList[itemNumber];
		
		List<string> stringList = PlayerPrefsX.GetStringArray("inventory").ToList();
		// Saves the full sprite name, not the label, because inventoryManager loads the sprite
		// from ALL/ by that name and cuts the label itself.
		stringList.Add(spriteListAviator2[itemNumber].name);
		PlayerPrefsX.SetStringArray("inventory", stringList.ToArray());
	}

	private void findObjects(){
		foreach (Transform child in itemsPanel.transform)
		{
			if (child.name.Contains("Panel")) {
				objectList.Add(child.gameObject);
			}	
		}
			
		// getting all items inside of folder
		spriteListAviator = Resources.LoadAll(SceneManager.GetActiveScene().name.ToUpper(), typeof(Sprite));
			for(int i=0;i<spriteListAviator.Length;i++)
			{
				spriteListAviator2.Add((Sprite) spriteListAviator[i]);
			}
			
			
		//for naming objects
		for (int i=0;i<objectList.Count;i++){
			GameObject panel = GameObject.Find("Panel (" + i + ")");
			panel.GetComponent<Image>().sprite = spriteListAviator2[i];
			// The object's own name is used as scratch, so it ends up named after the last label;
			// the label is the text before the first '-', e.g. "abc-def" gives "abc".
			this.name = spriteListAviator2[i].name;
			string[] parts = this.name.Split('-');
			this.name = parts.First();
			spriteStringList.Add(this.name);
			
			panel.GetComponentInChildren<Text>().text = spriteStringList[i];
		}
	}
}
