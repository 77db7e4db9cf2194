/*
 * Carries the GameAnalytics record that AnalyticsItemCellView.SetData reads to fill a cell.
 */
using UnityEngine;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

public class AnalyticsItemData : EnhancedScrollerCellView
{
    public GameAnalytics analytics;
}
