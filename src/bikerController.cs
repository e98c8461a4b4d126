/*
 * Drives a crate scene with twenty-one prizes. pickItem plays a numbered animator state and
 * remembers it, itemPicked copies the matching panel's picture and label into the receive view,
 * confirm moves this object to x 1130 and appends the label to the saved inventory, and spin
 * returns to the default state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;

public class bikerController : MonoBehaviour {
	public Animator anim;
	public GameObject recievePanel;
	public GameObject recieveImage;
	public Text recieveText;
	public GameObject holderPanel;
	public GameObject itemsPanel;
	
	private int item;
	
	private void Start() {
		holderPanel.SetActive(false);
	}
	
	private void Update(){
		
	}

	public void pickItem(){
		Debug.Log("pickitem");
		// The upper bound is exclusive, giving 1 to 21.
		int randomItem = Random.Range(1,22);
		Debug.Log("item index is "+randomItem);
		anim.Play(randomItem.ToString());
		item = randomItem;
	}
	
	public void itemPicked(){
		Debug.Log("itempicked");
		recievePanel.SetActive(true);
		holderPanel.SetActive(true);
		Debug.Log("Panel (" + item + ")");
		// Offset by one: item 21 reads Panel (20).
		GameObject panel = GameObject.Find("Panel (" + (item-1) + ")");
		recieveImage.GetComponent<Image>().sprite = panel.GetComponent<Image>().sprite;
		recieveText.text = panel.GetComponentInChildren<Text>().text;
	}
	
	public void confirm(){
		transform.position = new Vector3(1130, transform.position.y, transform.position.z);
		holderPanel.SetActive(false);
		
		List<string> stringList = PlayerPrefsX.GetStringArray("inventory").ToList();
		stringList.Add(recieveText.text);
		
		PlayerPrefsX.SetStringArray("inventory", stringList.ToArray());
	}
	
	public void spin(){
		recievePanel.SetActive(false);
		holderPanel.SetActive(false);
		anim.Play("default");
	}

	public void back(){
		SceneManager.LoadScene("pubg");
	}
}
