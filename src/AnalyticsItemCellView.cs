/*
 * Fills one scroller cell from the GameAnalytics record carried by an AnalyticsItemData, with the
 * same colouring and text layout as the pooled AnalyticsItem rows.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

public class AnalyticsItemCellView : EnhancedScrollerCellView
{
    public FontSelector txtAction;
    public FontSelector txtSuggestion;
    public FontSelector txtPoint;

	private GameAnalytics analytics;

    public void SetData(AnalyticsItemData data) {
        
		analytics = data.analytics;
        
		if(analytics.point <= 0) {
			txtAction.SetColor(new Color(1f, 0.7f, 0.7f, 1f));
			txtPoint.SetColor(new Color(1f, 0.7f, 0.7f, 1f));
		}
		else {
			txtAction.SetColor(new Color(0.7f, 0.95f, 0.45f, 1f));
			txtPoint.SetColor(new Color(0.7f, 0.95f, 0.45f, 1f));
		}

		// The localised id_reason text is used as a format string, so a {0} in it receives
		// item_type.
		string newStr = string.Format(Localisation.instance.GetText(analytics.id_reason), analytics.item_type);
		
		txtAction.SetText(newStr, false);
		txtSuggestion.SetText(analytics.id_explanation, true);
		txtPoint.SetText(analytics.point.ToString(), false);
	}
}
