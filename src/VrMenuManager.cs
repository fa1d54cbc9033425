/*
 * Runs the VR menu. Opening the menu shows it, along with the saved character and coin count.
 * While the menu is active, each frame casts a ray from the targeting camera through the aim.
 * Gazing 1.5 unbroken seconds at the character circle cycles and saves the character. Gazing at
 * the start circle closes the menu and starts the game. Looking anywhere else resets the timer.
 */
using UnityEngine;

public class VrMenuManager : MonoBehaviour
{
	public GameObject vrCamera;
	public GameObject menuObj;
	public GameObject[] charViews;
	public UILabel label_coin;
	
	private float hitTime = 0;
	
	public void MenuOpen(){
		menuObj.SetActive(true);
		charViewSet();
	}
	
	public void charViewSet(){
		_Udid.ac.load();
		
		for(int i=0;i<charViews.Length;i++){
			charViews[i].SetActive(i == _Udid.ac._optionItems[0].character);
		}
		label_coin.text = _Udid.ac._optionItems[0].vrcoin.ToString();
	}
	
	void Update () {
		if(menuObj.activeSelf == false) return;
		
		main mn = GameManager.Instance.getMain();
		
		RaycastHit hit;
		Ray ray = mn.targetingCamera.ScreenPointToRay(mn.targetingCamera.WorldToScreenPoint(mn.aim.transform.position));
		
		string tag = Physics.Raycast(ray, out hit) ? hit.collider.gameObject.tag : string.Empty;
		
		if(tag != "hitchar" && tag != "hitgamestart"){
			hitTime = 0;
			return;
		}
		
		hitTime += Time.deltaTime;
		if(hitTime < 1.5f) return;
		hitTime = 0;
		
		if(tag == "hitchar"){
			_Udid.ac.load();
			// With 7 views, character 6 wraps round to 0.
			_Udid.ac._optionItems[0].character = (_Udid.ac._optionItems[0].character + 1) % charViews.Length;
			_Udid.ac.save();
			
			charViewSet();
		}else{
			menuObj.SetActive(false);
			GameManager.Instance.isStart = true;
			mn.GameStart();
		}
	}
}
