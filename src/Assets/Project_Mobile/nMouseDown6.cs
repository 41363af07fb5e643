/*
 * Fills a detail panel for one dangerous-operation site. Awake finds the parent, the close button
 * and nine label children under "Scroll View6". ShowItAll copies the fields of the
 * DangerOperAddressInfo record in Singleton.Instance.allInfo whose AutoId equals the number after
 * the first '|' of the given name. Every value passes through Singleton.Instance.JieDuan with its
 * label, and the creation and modification times also pass through DateTruncation with "时间". The
 * close button closes the parent object through ShowPanelManager and reports hover to
 * Singleton.Instance.InMouse.
 */
using UnityEngine;

public class nMouseDown6 : MonoBehaviour {
	Transform itemParent;

	GameObject wxpz;//危险品种 
	GameObject cznr;//操作内容 
	GameObject yfss;//预防（设施）
	GameObject yfcs;//预防（措施）
	GameObject fzr;//负责人 
	GameObject dz;//地址 
	GameObject nameL;//名称 
	GameObject xgsj;//修改时间
	GameObject cjsj;//创建时间 
	
	/// <summary>
	/// Parent of this object, passed to ShowPanelManager.Close when the close button is
	/// left-clicked.
	/// </summary>
	GameObject AllLevel;
	GameObject CloseBtn;
	string str;
	int autoId;

	private void OnHover(GameObject go,bool Switch){
		
		Singleton.Instance.InMouse (Switch);
		
	}

	private void closeItSelf(GameObject go){
		// Touch ID -1 is NGUI's left mouse button; other inputs do nothing.
		if (UICamera.currentTouchID == -1) {
			Singleton.Instance.ShowPanel_UI.GetComponent<ShowPanelManager> ().Close (AllLevel);
		}
	}

	void Awake(){
		// This lookup must happen before Init, which finds every label under this child; a missing
		// child makes .gameObject throw NullReferenceException.
		itemParent = transform.FindChild ("Scroll View6");
		
		AllLevel = transform.parent.gameObject;
		CloseBtn = transform.FindChild ("Close").gameObject;
		
		UIEventListener.Get (CloseBtn).onClick = closeItSelf;
		UIEventListener.Get (CloseBtn).onHover = OnHover;
		
		Init ();
	}
	
	void Init(){
		wxpz = itemParent.FindChild ("wxpz").gameObject;
		cznr = itemParent.FindChild ("cznr").gameObject;
		yfss = itemParent.FindChild ("yfss").gameObject;
		yfcs = itemParent.FindChild ("yfcs").gameObject;
		fzr = itemParent.FindChild ("fzr").gameObject;
		dz = itemParent.FindChild ("dz").gameObject;
		nameL = itemParent.FindChild ("nameL").gameObject;
		xgsj = itemParent.FindChild ("xgsj").gameObject;
		cjsj = itemParent.FindChild ("cjsj").gameObject;
	}

	public void ShowItAll(string objectName){
		
		// For "X|5", this gives autoId 5. A name without '|' throws IndexOutOfRangeException, and
		// a non-numeric piece throws FormatException.
		str = objectName.Split ('|') [1];
		autoId = int.Parse (str);	

		// If allInfo is null, the labels keep whatever they showed before.
		if (Singleton.Instance.allInfo != null) {
			foreach (DatasInfo data in Singleton.Instance.allInfo) {
				// Without a break, every matching record is written and the last one's values
				// remain; with no match, the labels are left untouched.
				if(data.type == MyPreType.DangerOperAddressInfo && data.AutoId == autoId){
					// Each label's BoxCollider, where present, is disabled before its text is set.
					if(nameL.GetComponent<BoxCollider>() != null){
						nameL.GetComponent<BoxCollider>().enabled = false;
					}
					nameL.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.OperationName,nameL.GetComponent<UILabel>());
					
					
					if(wxpz.GetComponent<BoxCollider>() != null){
						wxpz.GetComponent<BoxCollider>().enabled = false;
					}
					wxpz.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.DangerType,wxpz.gameObject.GetComponent<UILabel>());
					
					if(dz.GetComponent<BoxCollider>() != null){
						dz.GetComponent<BoxCollider>().enabled = false;
					}
					dz.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.OperationAddress,dz.GetComponent<UILabel>());

					if(fzr.GetComponent<BoxCollider>() != null){
						fzr.GetComponent<BoxCollider>().enabled = false;
					}
					fzr.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.ApprovalPerson,fzr.GetComponent<UILabel>());
					
					if(cjsj.GetComponent<BoxCollider>() != null){
						cjsj.GetComponent<BoxCollider>().enabled = false;
					}
					// DateTruncation receives JieDuan's result, not the raw AddTime; ModifyTime
					// below follows the same order.
					cjsj.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(data.AddTime,cjsj.GetComponent<UILabel>()),"时间");

					if(xgsj.GetComponent<BoxCollider>() != null){
						xgsj.GetComponent<BoxCollider>().enabled = false;
					}
					xgsj.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(data.ModifyTime,xgsj.GetComponent<UILabel>()),"时间");

					if(cznr.GetComponent<BoxCollider>() != null){
						cznr.GetComponent<BoxCollider>().enabled = false;
					}
					cznr.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.OperationContent,cznr.GetComponent<UILabel>());

					if(yfss.GetComponent<BoxCollider>() != null){
						yfss.GetComponent<BoxCollider>().enabled = false;
					}
					yfss.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.MayDanger,yfss.GetComponent<UILabel>());
					
					if(yfcs.GetComponent<BoxCollider>() != null){
						yfcs.GetComponent<BoxCollider>().enabled = false;
					}
					yfcs.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.PreventionMeasure,yfcs.GetComponent<UILabel>());
				}				
			}
		}
		
	}
}
