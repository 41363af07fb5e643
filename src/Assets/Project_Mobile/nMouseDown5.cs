/*
 * Fills a monitoring-point detail panel and can show a thumbnail that opens a further panel.
 * ShowItAll reads the id after the first '|' and finds the matching MonitoringPointInfo record in
 * Singleton.Instance.allInfo. It writes four labels through Singleton.Instance.JieDuan, then shows
 * or hides the Thumbnail child according to its flag. Clicking the thumbnail passes its rewritten
 * name to Panel4LevelUic.InitAllData, activates Panel4Level and hides this panel.
 */
using UnityEngine;

public class nMouseDown5 : MonoBehaviour {
	Transform itemParent;
	GameObject jj;//简介  
	GameObject sfjc;//是否重大危险源 
	GameObject wz;//地址 
	GameObject nameL;//名称 
	GameObject Thumbnail;

	GameObject CloseBtn;
	GameObject AllLevel;
	string str;
	int autoId;

	/// <summary>
	/// Only touch ID -1, NGUI's left mouse button, closes the parent object through
	/// ShowPanelManager.
	/// </summary>
	private void closeItSelf(GameObject go){
		if (UICamera.currentTouchID == -1) {
			Singleton.Instance.ShowPanel_UI.GetComponent<ShowPanelManager> ().Close (AllLevel);
		}
	}

	private void OnHover(GameObject go,bool Switch){
		
		Singleton.Instance.InMouse (Switch);
		
	}
	
	void Awake(){
		AllLevel = transform.parent.gameObject;
		itemParent = transform.FindChild ("Scroll View5");
		
		CloseBtn = transform.FindChild ("Close").gameObject;
		
		UIEventListener.Get (CloseBtn).onClick = closeItSelf;
		UIEventListener.Get (CloseBtn).onHover = OnHover;
		
		Init ();
	}
	
	void Init(){
		jj = itemParent.FindChild ("jj").gameObject;
		sfjc = itemParent.FindChild ("sfjc").gameObject;
		wz = itemParent.FindChild ("wz").gameObject;
		nameL = itemParent.FindChild ("nameL").gameObject;
		Thumbnail = itemParent.FindChild ("Thumbnail").gameObject;
	}

	/// <summary>
	/// Switch controls only the thumbnail, and the labels are filled either way; if allInfo is null
	/// or no record matches, nothing changes, not even the thumbnail.
	/// </summary>
	public void ShowItAll(string objectName,bool Switch){

		str = objectName.Split ('|') [1];
		autoId = int.Parse (str);

		if (Singleton.Instance.allInfo != null) {
			foreach (DatasInfo data in Singleton.Instance.allInfo) {
				if(data.type == MyPreType.MonitoringPointInfo && data.AutoId == autoId){

					// The BoxCollider, where present, is disabled before the label text is set;
					// the same pair of steps repeats for each label.
					if(jj.GetComponent<BoxCollider>() != null){
						jj.GetComponent<BoxCollider>().enabled = false;
					}
					jj.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.MonitoringPointDescription,jj.GetComponent<UILabel>());

					if(wz.GetComponent<BoxCollider>() != null){
						wz.GetComponent<BoxCollider>().enabled = false;
					}
					wz.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.MonitoringPointAddress,wz.GetComponent<UILabel>());

					if(sfjc.GetComponent<BoxCollider>() != null){
						sfjc.GetComponent<BoxCollider>().enabled = false;
					}
					// == compares strings by value and returns false for null, so a null flag goes
					// to the JieDuan branch.
					if(data.MonitoringPointIsHazards == "false"){
						sfjc.GetComponent<UILabel>().text = "否";
					}else if(data.MonitoringPointIsHazards == "true"){
						sfjc.GetComponent<UILabel>().text = "是";
					}else{
						sfjc.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.MonitoringPointIsHazards,sfjc.GetComponent<UILabel>());
					}

					if(nameL.GetComponent<BoxCollider>() != null){
						nameL.GetComponent<BoxCollider>().enabled = false;
					}
					nameL.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.MonitoringPointName,nameL.GetComponent<UILabel>());

					if(Switch){
						Thumbnail.SetActive(true);
						// The new name drops objectName's last character, so "P|12|" gives autoId
						// 12 and the name "Thumbnail|P|12", which OnClick passes on. The listeners
						// are assigned with =, so repeat calls replace the handlers rather than
						// add to them.
						Thumbnail.name = "Thumbnail|" + objectName.Remove(objectName.Length-1);

						UIEventListener.Get (Thumbnail).onClick = OnClick;
						UIEventListener.Get (Thumbnail).onHover = OnHoverBtn;

					}else{
						Thumbnail.SetActive(Switch);
					}
					
				}
				
			}
		}		
	}

	/// <summary>
	/// Only left-mouse clicks act. The next panel is initialized before it is activated and this
	/// one is hidden, and then ShowPanelManager.ClickBtn receives the thumbnail.
	/// </summary>
	void OnClick(GameObject go){
		if (UICamera.currentTouchID == -1) {
			ShowPanelManager.Instance.Panel4Level.GetComponent<Panel4LevelUic> ().InitAllData (this.gameObject,go.name);
			ShowPanelManager.Instance.Panel4Level.SetActive (true);
			this.gameObject.SetActive (false);

			ShowPanelManager.Instance.ClickBtn(go);
		}

	}

	/// <summary>
	/// The hover state goes to iconNameClass.MouseEnter on true and to MouseExit on false.
	/// </summary>
	void OnHoverBtn(GameObject go,bool Switch){
		
		if (Switch) {
			ShowPanelManager.Instance.iconNameClass.MouseEnter(go);
		} else {
			ShowPanelManager.Instance.iconNameClass.MouseExit(go);
		}
	}
}
