/*
 * Fills a detail panel for one major-hazard record. Awake finds the parent, the close button and
 * ten label children under "Scroll View4". ShowItAll then looks up the MajorHazardsInfo entry in
 * Singleton.Instance.allInfo whose AutoId matches the number after the first '|' in the given
 * name. Values pass through Singleton.Instance.JieDuan, and the two times also through
 * DateTruncation with "时间". The two flag fields show "否" or "是" for the exact strings "false" and
 * "true". Clicking and hovering the close button go to ShowPanelManager.Close and
 * Singleton.Instance.InMouse.
 */
using UnityEngine;

public class nMouseDown4 : MonoBehaviour {
	Transform itemParent;
	GameObject mc;//名称 
	GameObject wxlx;//危险类型
	GameObject tbr;//填报人 
	GameObject dh;//电话 
	GameObject tbsj;//填报时间 
	GameObject sbsj;//上报时间 
	GameObject dj;//等级 
	GameObject dz;//地址 
	GameObject gp;//挂牌 
	GameObject sb;//上报 

	GameObject CloseBtn;
	/// <summary>
	/// Parent object, which closeItSelf passes to ShowPanelManager.Close instead of this object.
	/// </summary>
	GameObject AllLevel;
	string str;
	int autoId;

	private void OnHover(GameObject go,bool Switch){
		
		Singleton.Instance.InMouse (Switch);
		
	}

	/// <summary>
	/// Only touch ID -1, NGUI's left mouse button, closes the panel.
	/// </summary>
	private void closeItSelf(GameObject go){
		if (UICamera.currentTouchID == -1) {
			Singleton.Instance.ShowPanel_UI.GetComponent<ShowPanelManager> ().Close (AllLevel);
		}
	}

	void Awake(){
		
		AllLevel = transform.parent.gameObject;
		// Init reads its labels from itemParent, so this lookup has to come first; a missing child
		// makes .gameObject throw NullReferenceException.
		itemParent = transform.FindChild ("Scroll View4");
		CloseBtn = transform.FindChild ("Close").gameObject;
		UIEventListener.Get (CloseBtn).onClick = closeItSelf;
		UIEventListener.Get (CloseBtn).onHover = OnHover;
		Init ();
	}

	void Init(){
		mc = itemParent.FindChild ("mc").gameObject;
		wxlx = itemParent.FindChild ("wxlx").gameObject;
		tbr = itemParent.FindChild ("tbr").gameObject;
		dh = itemParent.FindChild ("dh").gameObject;
		tbsj = itemParent.FindChild ("tbsj").gameObject;
		sbsj = itemParent.FindChild ("sbsj").gameObject;
		dj = itemParent.FindChild ("dj").gameObject;
		dz = itemParent.FindChild ("dz").gameObject;
		gp = itemParent.FindChild ("gp").gameObject;
		sb = itemParent.FindChild ("sb").gameObject;
	}
	
	
	public void ShowItAll(string objectName){

		// For "X|7", autoId becomes 7. A name with no '|' throws IndexOutOfRangeException, and a
		// non-numeric piece makes int.Parse throw FormatException.
		str = objectName.Split ('|') [1];
		autoId = int.Parse (str);

		if (Singleton.Instance.allInfo != null) {
			foreach (DatasInfo data in Singleton.Instance.allInfo) {
				// No break follows a match, so duplicate records are all written and the last one
				// wins; no match or a null allInfo leaves every label as it was.
				if(data.type == MyPreType.MajorHazardsInfo && data.AutoId == autoId){

					// Each label's BoxCollider, where present, is disabled before its text is set.
					if(mc.GetComponent<BoxCollider>() != null){
						mc.GetComponent<BoxCollider>().enabled = false;
					}
					mc.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.ObjectName,mc.gameObject.GetComponent<UILabel>());

					if(wxlx.GetComponent<BoxCollider>() != null){
						wxlx.GetComponent<BoxCollider>().enabled = false;
					}
					wxlx.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.MajorHazardsType,wxlx.GetComponent<UILabel>());

					if(tbr.GetComponent<BoxCollider>() != null){
						tbr.GetComponent<BoxCollider>().enabled = false;
					}
					tbr.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.Agent,tbr.GetComponent<UILabel>());

					if(dh.GetComponent<BoxCollider>() != null){
						dh.GetComponent<BoxCollider>().enabled = false;
					}
					// AgentTel is turned into text with ToString before JieDuan, unlike the string
					// fields around it.
					dh.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.AgentTel.ToString(),dh.GetComponent<UILabel>());

					if(tbsj.GetComponent<BoxCollider>() != null){
						tbsj.GetComponent<BoxCollider>().enabled = false;
					}
					// JieDuan runs first, and its result goes to DateTruncation with "时间".
					tbsj.gameObject.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(data.AgentTime,tbsj.gameObject.GetComponent<UILabel>()),"时间");

					if(sbsj.GetComponent<BoxCollider>() != null){
						sbsj.GetComponent<BoxCollider>().enabled = false;
					}
					sbsj.gameObject.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(data.ReportTime,sbsj.gameObject.GetComponent<UILabel>()),"时间");
					
					if(dj.GetComponent<BoxCollider>() != null){
						dj.GetComponent<BoxCollider>().enabled = false;
					}
					dj.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.ObjectLev,dj.gameObject.GetComponent<UILabel>());
					
					if(dz.GetComponent<BoxCollider>() != null){
						dz.GetComponent<BoxCollider>().enabled = false;
					}
					dz.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.Address,dz.gameObject.GetComponent<UILabel>());
					
					if(gp.GetComponent<BoxCollider>() != null){
						gp.GetComponent<BoxCollider>().enabled = false;
					}
					// Equals is an exact, case-sensitive compare, so values such as "True" or
					// "FALSE" fall through to the JieDuan branch and are shown as given.
					string _gp = data.IsListing;
					if(_gp.Equals("false")){
						gp.gameObject.GetComponent<UILabel>().text = "否";
					}else if(_gp.Equals("true")){
						gp.gameObject.GetComponent<UILabel>().text = "是";
					}else{
						gp.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(_gp,gp.gameObject.GetComponent<UILabel>());
					}

					if(sb.GetComponent<BoxCollider>() != null){
						sb.GetComponent<BoxCollider>().enabled = false;
					}
					// Same mapping as the listing flag above: "false" shows 否, "true" shows 是,
					// anything else goes through JieDuan.
					string _sb = data.IsReport;
					if(_sb.Equals("false")){
						sb.gameObject.GetComponent<UILabel>().text = "否";
					}else if(_sb.Equals("true")){
						sb.gameObject.GetComponent<UILabel>().text = "是";
					}else{
						sb.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(_sb,sb.gameObject.GetComponent<UILabel>());
					}
				}

			}
		}
	}
}
