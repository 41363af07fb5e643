/*
 * Fills a detail panel for one hidden-danger record. Awake finds the parent object, the close
 * button and fifteen label children under "Scroll View3". ShowItAll later reads a numeric id from
 * a '|'-separated name and copies the matching record's fields from Singleton.Instance.allInfo
 * into those labels. Each value passes through Singleton.Instance.JieDuan before display, and the
 * two dates also pass through DateTruncation. The close button hands the parent object to
 * ShowPanelManager.Close, and hovering over it reports the hover state to
 * Singleton.Instance.InMouse.
 */
using UnityEngine;

public class nMouseDown3 : MonoBehaviour {
	/// <summary>
	/// Child "Scroll View3", the container that every label lookup in Init goes through.
	/// </summary>
	Transform itemParent;
	/// <summary>
	/// The parent of this object; closeItSelf passes it, not this object, to
	/// ShowPanelManager.Close.
	/// </summary>
	GameObject AllLevel;

	GameObject qtbm;//责任部门
	GameObject pcyj;//排查依据  
	GameObject yhmc;//隐患名称  
	GameObject jljg;//检查单位 
	GameObject wz;//地址 
	GameObject jb;//隐患级别  
	GameObject zt;//隐患状态  
	GameObject jcrq;//检查日期
	GameObject zgqx;//规定整改日期 
	GameObject fzr;//责任人(责任人电话) 
	GameObject pcry;//排查单位人员  
	GameObject jhzj;//计划整改资金 
	GameObject lszj;//落实整改资金
	GameObject zglx;//整改类型
	GameObject yhly;//隐患来源

	//属性
	GameObject CloseBtn;
	/// <summary>
	/// str and autoId keep the id from the latest ShowItAll call.
	/// </summary>
	string str;
	int autoId;

	/// <summary>
	/// Acts only when UICamera.currentTouchID is -1, which NGUI uses for the left mouse button, so
	/// other buttons and touches leave the panel open.
	/// </summary>
	private void closeItSelf(GameObject go){
		if (UICamera.currentTouchID == -1) {
			Singleton.Instance.ShowPanel_UI.GetComponent<ShowPanelManager> ().Close (AllLevel);
		}
	}

	/// <summary>
	/// Forwards the close button's hover-in (true) and hover-out (false) to
	/// Singleton.Instance.InMouse.
	/// </summary>
	private void OnHover(GameObject go,bool Switch){
		
		Singleton.Instance.InMouse (Switch);

	}
	
	/// <summary>
	/// itemParent has to be found before Init runs, because every lookup there goes through it; a
	/// missing child makes .gameObject throw NullReferenceException.
	/// </summary>
	void Awake(){
		AllLevel = transform.parent.gameObject;
		itemParent = transform.FindChild ("Scroll View3");

		CloseBtn = transform.FindChild ("Close").gameObject;

		UIEventListener.Get (CloseBtn).onClick = closeItSelf;
		UIEventListener.Get (CloseBtn).onHover = OnHover;

		Init ();
	}

	void Init(){
		qtbm = itemParent.FindChild ("qtbm").gameObject;
		pcyj = itemParent.FindChild ("pcyj").gameObject;
		yhmc = itemParent.FindChild ("yhmc").gameObject;
		jljg = itemParent.FindChild ("jljg").gameObject;
		wz = itemParent.FindChild ("wz").gameObject;
		jb = itemParent.FindChild ("jb").gameObject;
		zt = itemParent.FindChild ("zt").gameObject;
		jcrq = itemParent.FindChild ("jcrq").gameObject;
		zgqx = itemParent.FindChild ("zgqx").gameObject;
		fzr = itemParent.FindChild ("fzr").gameObject;
		pcry = itemParent.FindChild ("pcry").gameObject;
		jhzj = itemParent.FindChild ("jhzj").gameObject;
		lszj = itemParent.FindChild ("lszj").gameObject;
		zglx = itemParent.FindChild ("zglx").gameObject;
		yhly = itemParent.FindChild ("yhly").gameObject;
	}
	
	public void ShowItAll(string objectName){

		// Takes the second '|'-separated piece: for "X|42", str is "42" and autoId is 42. A name
		// with no '|' throws IndexOutOfRangeException, and a non-numeric piece makes int.Parse
		// throw FormatException.
		str = objectName.Split ('|') [1];
		autoId = int.Parse (str);

		// With allInfo null, nothing is shown. The loop has no break, so if several
		// HiddenDangerInfo records share the id, each is written in turn and the last one's values
		// stay; with no match, the labels keep their previous text.
		if (Singleton.Instance.allInfo != null) {
			foreach (DatasInfo data in Singleton.Instance.allInfo) {
				
				if(data.type == MyPreType.HiddenDangerInfo && data.AutoId == autoId){

					// Every label gets the same two steps: its BoxCollider, if it has one, is
					// disabled, then its text is replaced by what JieDuan returns for the record
					// field and that label.
					if(qtbm.GetComponent<BoxCollider>() != null){
						qtbm.GetComponent<BoxCollider>().enabled = false;
					}
					qtbm.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.LedSupervisionDep,qtbm.gameObject.GetComponent<UILabel>());

					if(pcyj.GetComponent<BoxCollider>() != null){
						pcyj.GetComponent<BoxCollider>().enabled = false;
					}
					pcyj.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.Basis,pcyj.gameObject.GetComponent<UILabel>());

					if(yhmc.GetComponent<BoxCollider>() != null){
						yhmc.GetComponent<BoxCollider>().enabled = false;
					}
					yhmc.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.Name,yhmc.gameObject.GetComponent<UILabel>());
					
					if(jljg.GetComponent<BoxCollider>() != null){
						jljg.GetComponent<BoxCollider>().enabled = false;
					}
					jljg.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.InvestigationDep,jljg.gameObject.GetComponent<UILabel>());

					if(wz.GetComponent<BoxCollider>() != null){
						wz.GetComponent<BoxCollider>().enabled = false;
					}
					wz.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.Address,wz.GetComponent<UILabel>());

					if(jb.GetComponent<BoxCollider>() != null){
						jb.GetComponent<BoxCollider>().enabled = false;
					}
					jb.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.HiddenDangerLevel,jb.GetComponent<UILabel>());

					if(zt.GetComponent<BoxCollider>() != null){
						zt.GetComponent<BoxCollider>().enabled = false;
					}
					zt.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.HiddenDangerState,zt.GetComponent<UILabel>());

					if(jcrq.GetComponent<BoxCollider>() != null){
						jcrq.GetComponent<BoxCollider>().enabled = false;
					}
					// The date first passes through JieDuan, and that result goes to
					// DateTruncation with "日期".
					jcrq.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(data.InspectionDate,jcrq.GetComponent<UILabel>()),"日期");

					if(zgqx.GetComponent<BoxCollider>() != null){
						zgqx.GetComponent<BoxCollider>().enabled = false;
					}
					zgqx.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(data.RectificatioDate,zgqx.GetComponent<UILabel>()),"日期");

					if(fzr.GetComponent<BoxCollider>() != null){
						fzr.GetComponent<BoxCollider>().enabled = false;
					}
					// Name and phone are joined as "name(phone)" before JieDuan, so "A" and "123"
					// give "A(123)"; a null part becomes empty in string concatenation.
					string _fzr = data.Principal + "(" + data.PrincipalTel + ")";
					fzr.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(_fzr,fzr.GetComponent<UILabel>());

					if(pcry.GetComponent<BoxCollider>() != null){
						pcry.GetComponent<BoxCollider>().enabled = false;
					}
					pcry.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.PersonName,pcry.GetComponent<UILabel>());

					if(jhzj.GetComponent<BoxCollider>() != null){
						jhzj.GetComponent<BoxCollider>().enabled = false;
					}
					jhzj.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.PlanRectificationMoney,jhzj.GetComponent<UILabel>());
					
					if(lszj.GetComponent<BoxCollider>() != null){
						lszj.GetComponent<BoxCollider>().enabled = false;
					}
					lszj.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.ImplementMoney,lszj.GetComponent<UILabel>());

					if(zglx.GetComponent<BoxCollider>() != null){
						zglx.GetComponent<BoxCollider>().enabled = false;
					}
					zglx.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.ChangeType,zglx.GetComponent<UILabel>());

					if(yhly.GetComponent<BoxCollider>() != null){
						yhly.GetComponent<BoxCollider>().enabled = false;
					}
					yhly.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(data.HiddendangerSources,yhly.GetComponent<UILabel>());
					
				}
				
			}
		}
	}
}
