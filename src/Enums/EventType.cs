/*
 * Numbers the events handed to settings pages and panels, which switch on them: dialog init, value
 * changes, dialog close, and client panel paint and tap.
 */
#region Using directives


#endregion

namespace eXPerience
{
	public enum EventType
	{
		MouseUp = 0,
		OnDialogClose = 1,
		AfterDialogClose = 2,
		SelectedIndexChanged = 3,
		BeforeExpand = 4,
		AfterSelect = 5,
		BeforeLoadState = 6,
		AfterDialogInit = 7,
		ClientPanelAfterPaint = 8,
		ClientPanelFastPaint = 9,
		ClientPanelMouseDown = 10,
		ClientPanelAfterPaintNonCached = 11,
		ValueChanged = 12,
		TextChanged = 13,
		CheckedChanged = 14,
		CheckStateChanged = 15
	}
}
