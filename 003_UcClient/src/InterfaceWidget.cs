using System.Drawing;
using UccAPI;

namespace UcClient
{
    /// <summary>
    /// What every widget offers its host: its kind, layout and skin updates, the icon and title of
    /// the panel it sits in, and the server events.
    /// </summary>
    public interface InterfaceWidget
    {
        WidgetTypes WidgetType { get; }
        void CalculateLayout();
        void ApplySkin();
        Image GetPanelIcon();
        string GetPanelTitle();
        void OnUccEvent(UccEventBase uccEvent);
    }

    /// <summary>Owner of a drop-down list shown by FormMain.ShowDropDownList; told when it closes.</summary>
    public interface IVisualDropDownListOwner
    {
        void DropDownListClosed();
    }
}
