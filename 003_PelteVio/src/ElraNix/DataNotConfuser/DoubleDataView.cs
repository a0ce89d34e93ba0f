/*
 * Spreads a DoubleData's items over the child views in order. View i is shown with item i, views
 * past the data count are hidden, extra items are ignored, and input that is not DoubleData
 * changes nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElraNix.DataNotConfuser {
	/// <summary>
	/// 用于显示两组数据的View
	/// </summary>
	public class DoubleDataView : GalbevelView {
        
		/// <summary>
		/// 存放两个通用View对象
		/// </summary>
		public List<GalbevelView> double_view_list;
		
		public override void SetData( UIData _data ) {
			if ( _data is DoubleData ) {
				DoubleData double_data = _data as DoubleData;
				int view_length = double_view_list.Count;//数据需要显示的View的个数
				int data_length = double_data.data_list.Count;//数据的个数
				// With 2 views and 1 item, view 0 shows the item and view 1 is hidden.
				for ( int i = 0; i < view_length; i++ ) {
					if ( i < data_length ) {
						double_view_list[i].gameObject.SetActive( true );
						double_view_list[i].SetData( double_data.data_list[i] );
					}
					else {
						double_view_list[i].gameObject.SetActive( false );
					}
				}
			}
		}
	}
}
