/*
 * Provides an IMGUI test panel for sample house documents. Its buttons import a drawing-data JSON
 * file or a saved document, save, step the document state back, hide or show ceilings, show wall
 * reference lines for selectedGameObject, and time repeated imports. Loading runs in coroutines
 * that first yield a frame, then destroy every existing SampleHouseDocumentBehaviour, ask for a
 * file through a Windows open-file dialog and build a new behaviour from the document. The undo,
 * ceiling and reference-line buttons use the dom and dom_bv fields, which only the import paths
 * assign.
 */
using System;
using System.IO;
using EvteRex;
using EvteRex.Documents.Importer;

using UnityEngine;

public class demo_ui:MonoBehaviour
{
	void Start () {
		
	}

	void Update () {
		
	}

	/// <summary>
	/// Imports a drawing-data JSON file and stores the document and its behaviour in the fields
	/// used by the other buttons.
	/// </summary>
	private System.Collections.IEnumerator loadnorriria()
	{
        yield return null;
		TorsaNor.SampleHouseDocumentBehaviour[] shdbs = FindObjectsOfType<TorsaNor.SampleHouseDocumentBehaviour>();
		foreach (var shdb in shdbs) {
			Destroy (shdb.gameObject);
		}

		// The filter uses the null-separated pairs of a Windows open-file filter, with a double
		// null ending the list.
		var filename = NorreVia.OperatingSystem.WindowsNT.OpenFileDialog("Open File", "All Files\0*.*\0\0", "*.*");
		dom = SampleHouseDocumentImporter_GalbevelDraw2DData.ImportFromJsonFile (filename);
		dom_bv = TorsaNor.SampleHouseDocumentBehaviour.CreateNew(dom);
		dom.AutoSaveState = true;
	}
	private System.Collections.IEnumerator loadzimin()
	{
        yield return null;
		TorsaNor.SampleHouseDocumentBehaviour[] shdbs = FindObjectsOfType<TorsaNor.SampleHouseDocumentBehaviour>();
		foreach (var shdb in shdbs) {
			Destroy (shdb.gameObject);
		}

		var filename = NorreVia.OperatingSystem.WindowsNT.OpenFileDialog("Open File", "All Files\0*.*\0\0", "*.*");

		// dom and dom_bv here are locals, so the fields keep the previously imported document and
		// the other buttons keep acting on it.
		var dom = EvteRex.Document.LoadFromJsonFile<SampleHouseDocument>(filename);
		TorsaNor.SampleHouseDocumentBehaviour dom_bv = TorsaNor.SampleHouseDocumentBehaviour.CreateNew(dom);

	}
    public Font font;
    SampleHouseDocument dom;
    TorsaNor.SampleHouseDocumentBehaviour dom_bv;
	public GameObject selectedGameObject;
    void OnGUI()
    {
        GUI.skin.font = font;
        if (GUILayout.Button("加载王五数据"))
        {
			StartCoroutine (loadnorriria ());
        }
		if (GUILayout.Button("保存数据到json"))
		{
			var shds = GameObject.FindObjectsOfType<TorsaNor.SampleHouseDocumentBehaviour> ();
			foreach (var shd in shds) {
				// Every behaviour writes to the same relative file, so with several present only
				// the last one written remains; the log gives the absolute path resolved from the
				// working directory.
				shd.SampleHouseDocument.SaveToJsonFile ("jsonfile.json");
				Debug.Log("路径="+System.IO.Path.GetFullPath("jsonfile.json"));
			}
		}
		if (GUILayout.Button("加载数据从json"))
		{
			StartCoroutine (loadzimin());
		}
		if (GUILayout.Button("回退"))
		{
			
			// dom is null until an import has run, so this call throws before then.
			if (dom.FallbackDocumentState ())
			{
				Debug.Log("回退 属性改变了");
			}
			else
			{
				Debug.Log("回退 属性  没有改变");
			}
		}
		if (GUILayout.Button("顶部消失"))
		{
			dom_bv.HideAllCeiling ();
		}
		if (GUILayout.Button("顶部显示"))
		{
			dom_bv.ShowAllCeiling ();
		}
		if (GUILayout.Button("显示参考线"))
		{
			GarlaRia.ReferenceLine.MeasureGameObject(selectedGameObject,dom);
		}
		if (GUILayout.Button("上传图片"))
		{
			var filename = NorreVia.OperatingSystem.WindowsNT.OpenFileDialog("Open File", "All Files\0*.*\0\0", "*.*");

			var bts = File.ReadAllBytes (filename);
	
		}

		if (GUILayout.Button ("测试数据----加载王五")) {
			StartCoroutine (test_loadnorriria(1));
		}
		if (GUILayout.Button ("测试数据----加载王五   100次")) {
			StartCoroutine (test_loadnorriria (100));
		}
    }

	/// <summary>
	/// Picks one file and imports it count times. For each run it records the import time around
	/// the importer call, plus the load and rendering spans that SampleHouseDocumentBehaviour
	/// exposes through static timestamps. WaitWhile holds each run until the success or error
	/// callback clears interrupt, so those timestamps belong to that run.
	/// </summary>
	private System.Collections.IEnumerator test_loadnorriria(int count)
	{
		yield return null;
		var filename = NorreVia.OperatingSystem.WindowsNT.OpenFileDialog("Open File", "All Files\0*.*\0\0", "*.*");
		float[] time_import = new float[count];
		float[] time_load = new float[count];
		float[] time_render = new float[count];
		for (int i = 0; i < count; i++) {

			TorsaNor.SampleHouseDocumentBehaviour[] shdbs = FindObjectsOfType<TorsaNor.SampleHouseDocumentBehaviour>();
			foreach (var shdb in shdbs) {
				Destroy (shdb.gameObject);
			}




			var time0 = DateTime.Now;
			dom = SampleHouseDocumentImporter_GalbevelDraw2DData.ImportFromJsonFile (filename);
			var time1 = DateTime.Now;
			bool interrupt = true;
			dom_bv = TorsaNor.SampleHouseDocumentBehaviour.CreateNew (dom,null,
				()=>{ interrupt =false;},
				(string errorStr)=>{ interrupt =false;}
			);
			yield return new WaitWhile (()=> interrupt);
			time_import [i] = (float)(time1 - time0).TotalSeconds;
			time_load [i] = (float)(TorsaNor.SampleHouseDocumentBehaviour.time_load_end - TorsaNor.SampleHouseDocumentBehaviour.time_load_start).TotalSeconds;
			time_render [i] = (float)(TorsaNor.SampleHouseDocumentBehaviour.time_rendering_end - TorsaNor.SampleHouseDocumentBehaviour.time_rendering_start).TotalSeconds;
		}
		float time_import_c = 0;
		float time_load_c = 0;
		float time_render_c = 0;

		float time_import_max = 0;
		float time_load_max = 0;
		float time_render_max = 0;

		// Minimums start at 100 s and maximums at 0 s, so a run over 100 s never lowers the
		// reported minimum; averages divide the sums by count.
		float time_import_min = 100;
		float time_load_min = 100;
		float time_render_min = 100;
		for (int i = 0; i < count; i++) {
			time_import_c += time_import [i];
			time_load_c += time_load [i];
			time_render_c += time_render [i];

			time_import_max = Math.Max (time_import_max, time_import [i]);
			time_load_max = Math.Max (time_load_max, time_load [i]);
			time_render_max = Math.Max (time_render_max, time_render [i]);

			time_import_min = Math.Min (time_import_min, time_import [i]);
			time_load_min = Math.Min (time_load_min, time_load [i]);
			time_render_min = Math.Min (time_render_min, time_render [i]);
		}
		time_import_c /= count;
		time_load_c /= count;
		time_render_c /= count;

		Debug.Log ("一共测试了 " + count + "次");
		Debug.Log ("平均导入时间=" + time_import_c + "   平均加载时间=" + time_load_c + "    平均生成网格时间=" + time_render_c);
		Debug.Log ("最大导入时间=" + time_import_max + "   最大加载时间=" + time_load_max + "    最大生成网格时间=" + time_render_max);
		Debug.Log ("最小导入时间=" + time_import_min + "   最小加载时间=" + time_load_min + "    最小生成网格时间=" + time_render_min);
	}

}
