/*
 * Holds references to a player image and the experience and fame progress bars.
 */
using UnityEngine;

[AddComponentMenu("UI/Panels/PanelPlayerInformationBar")]
class PanelPlayerInformationBar : PanelBase
{
    public ItemImage itemImage;
    public ItemProgressBar expBar;
    public ItemProgressBar fameBar;
}
