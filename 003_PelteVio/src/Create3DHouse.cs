/*
 * Rebuilds the 3D house when the CreateHouse3D event fires. It prefers the blueprint JSON and
 * falls back to the stored 3D JSON only when no blueprint string is set. Start records the
 * singleton and registers the handler, and OnDestroy unregisters it. A payload of 1 first
 * refreshes blueJson from the 2D draw manager. The blueprint is then imported, the old house is
 * cleared, a new one is built with progress callbacks, and the user is placed at the largest
 * room's center.
 */
using System;
using PelteVio;
using PelteVio.DrawBlue;
using EvteRex;
using EvteRex.Documents.Importer;
using GalbeZo;
using TorsaNor;
using ElraNix;
using UnityEngine;

/// <summary>
/// 通过json生成为3d模型
/// </summary>
public class Create3DHouse : MonoBehaviour {
	public static Create3DHouse instance;
	public static string blueJson;
	public static string HouseJson3D;

	public EvteRex.SampleHouseDocument m_pHouseDocument;

	public void OnDisable() {
	}

	public void OnEnable() {
	}

	void Start() {
		instance = this;
		
		PelteVio.PelteVio.RegisterEvent(ConstEventName.CreateHouse3D, OnReceiveCreate3DMessage);
	}

	public void OnDestroy() {
		PelteVio.PelteVio.UnregisterEvent(ConstEventName.CreateHouse3D, OnReceiveCreate3DMessage);
	}

	/// <summary>
	/// Called when [receive create3 d message].
	/// </summary>
	/// <param name="_obj">The _obj.</param>
	void OnReceiveCreate3DMessage( object _obj ) {
		// The payload is unboxed as int, so any other type throws here; any value other than 1
		// reuses whatever blueJson already holds.
		int num = (int)_obj;
		if( num == 1 ) {
			GetBlueJson();
		}
		Create3DHouseFromDraw();
	}

    //蓝图模式创建户型-------------------------
    /// <summary>
    /// Create3s the d house from draw.
    /// </summary>
    void Create3DHouseFromDraw() {
		Debug.Log( "Create3DHouse.blueJson: " + blueJson );
		// Only null takes the fallback path; an empty string still goes to the importer.
		if ( blueJson == null ) {
			Debug.LogError( "Blue Json String is Null!" );
			Create3DHouseFrom3DJson();
			return;
		}

		GameObject progress_obj =
			GalbevelUIManager.Instance.LoadUI( "ProgressBar",
				                           GalbevelUIManager.Instance.NormalUICanvas.transform );
		progress_obj.SetActive( true );
		var progress = progress_obj.GetComponent<GalbevelProgressIndicator>();
		progress.SetProgress(0);
		progress.ShowProgress( "正在生成户型" );

		m_pHouseDocument = SampleHouseDocumentImporter_GalbevelDraw2DData.ImportFromJsonString(blueJson);

		// A null document is logged and building stops, leaving the current house in place.
		if ( m_pHouseDocument == null ) {
			Debug.LogError( "m_pHouseDocument is null in Create3DHouse!!!" );
			progress_obj.SetActive( false );
			return;
		}
		Api.SampleHouse3D_ClearAll();
		// The progress bar's own methods are passed as callbacks, so this method never hides the
		// bar itself once creation starts.
		SampleHouseDocumentBehaviour houseBehave = Api.SampleHouse3D_CreateNew( m_pHouseDocument, progress.SetProgress, 
                                                                        progress.HideProgress, null );
		//setUserPosition
		try {
			Vector3 bigRoomCenter = Api.SampleHouse3D_GetTheMostBigRoomCenter(houseBehave);
			if(HouseDesignManager.instance != null){
				HouseDesignManager.instance.SetUserPosition(bigRoomCenter);
			}
		} catch ( Exception e ) {
			Debug.LogError(e.ToString());
		}
		
	}

	/// <summary>
	/// 3d模式创建户型-------------------------
	/// </summary>
	void Create3DHouseFrom3DJson() {
		// Reached only as the fallback for a null blueJson, and it shows no progress bar.
		if ( HouseJson3D == null ) {
			Debug.LogError( "HouseJson3D String is Null!" );
			return;
		}
		Debug.LogError( "Create3DHouse.HouseJson3D : " + HouseJson3D );
		Debug.Log( "======== create class from json!" );

		SampleHouseDocument house_doc = Document.LoadFromJsonString<SampleHouseDocument>(HouseJson3D);
		Api.SampleHouse3D_ClearAll();
		SampleHouseDocumentBehaviour houseBehave = Api.SampleHouse3D_CreateNew( house_doc, null, null, null );
	}


	/// <summary>
	/// 获取蓝图点线json
	/// </summary>
	public static void GetBlueJson() {
		// If reading fails, blueJson keeps its previous value, so the next build reuses the older
		// blueprint.
		try {
			blueJson = GalbevelDraw2DManage.GetBlueDataJson();
			Debug.Log( "blueJson: " + blueJson );
		} catch ( Exception e ) {
			Debug.LogError( "Create BlueJson Error!" );
			Debug.LogError( e.ToString() );
		}
	}
}
