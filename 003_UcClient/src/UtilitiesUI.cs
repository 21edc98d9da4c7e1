/*
 * Holds the settings of one web link and the list that carries many of them, both shaped for
 * XmlSerializer. Every link setting is written as an attribute of a Link element, and UccWebLinks
 * is the WebLinks root whose direct children are those Link elements.
 */
namespace UcClient
{
  using System;
  using System.CodeDom;
  using System.CodeDom.Compiler;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using System.Xml.Serialization;
  using Microsoft.VisualBasic;

  public class UccWebLink
  {
    /// <summary>
    /// Sets the defaults for links read from XML, since attributes missing in the file keep these
    /// values. Every flag starts off except SuppressScriptErrors and AllowNavigation, and
    /// ContentGuid gets a fresh GUID that a stored ContentGuid attribute then overwrites.
    /// </summary>
    public UccWebLink()
    {
      this.IsDoorline = false;
      this.ShowOnRinging = false;
      this.ShowOnConnected = false;
      this.ShowOnHangup = false;
      this.CloseOnHangup = false;
      this.ShowForIncomingCalls = false;
      this.ShowForOutgoingCalls = false;
      this.ShowInCallMenu = false;
      this.ShowInExternalBrowser = false;
      this.ExecuteAsCommandLine = false;
      this.ExecuteAsWebRequest = false;
      this.IsFavorite = false;
      this.IsCallResponseUrl = false;
      this.SuppressScriptErrors = true;
      this.AllowNavigation = true;
      this.UseChromium = false;
      this.ContentGuid = Guid.NewGuid().ToString();
    }

    [XmlAttribute("Name")]
    public string Name { get; set; }

    [XmlAttribute("Url")]
    public string Url { get; set; }

    [XmlAttribute("CallResponseUrl")]
    public string CallResponseUrl { get; set; }

    [XmlAttribute("ContentGuid")]
    public string ContentGuid { get; set; }

    /// <summary>
    /// The XML attribute is named IsDoorlineCam rather than IsDoorline, so stored files must use
    /// that name for this flag.
    /// </summary>
    [XmlAttribute("IsDoorlineCam")]
    public bool IsDoorline { get; set; }

    [XmlAttribute("ShowOnRinging")]
    public bool ShowOnRinging { get; set; }

    [XmlAttribute("ShowOnConnected")]
    public bool ShowOnConnected { get; set; }

    [XmlAttribute("ShowOnHangup")]
    public bool ShowOnHangup { get; set; }

    [XmlAttribute("CloseOnHangup")]
    public bool CloseOnHangup { get; set; }

    [XmlAttribute("ShowForIncomingCalls")]
    public bool ShowForIncomingCalls { get; set; }

    [XmlAttribute("ShowForOutgoingCalls")]
    public bool ShowForOutgoingCalls { get; set; }

    [XmlAttribute("CallerIdFilter")]
    public string CallerIdFilter { get; set; }

    [XmlAttribute("ShowInCallMenu")]
    public bool ShowInCallMenu { get; set; }

    [XmlAttribute("ShowInExternalBrowser")]
    public bool ShowInExternalBrowser { get; set; }

    [XmlAttribute("ExecuteAsWebRequest")]
    public bool ExecuteAsWebRequest { get; set; }

    [XmlAttribute("ExecuteAsCommandLine")]
    public bool ExecuteAsCommandLine { get; set; }

    [XmlAttribute("ExecuteHidden")]
    public bool ExecuteHidden { get; set; }

    [XmlAttribute("IsFavorite")]
    public bool IsFavorite { get; set; }

    [XmlAttribute("IsCallResponseUrl")]
    public bool IsCallResponseUrl { get; set; }

    [XmlAttribute("SuppressScriptErrors")]
    public bool SuppressScriptErrors { get; set; }

    [XmlAttribute("AllowNavigation")]
    public bool AllowNavigation { get; set; }

    [XmlAttribute("UseChromium")]
    public bool UseChromium { get; set; }

    /// <summary>
    /// Prefers the name for display. When the name is null or empty the URL is returned instead,
    /// and that can itself be null.
    /// </summary>
    public override string ToString()
    {
      if (!string.IsNullOrEmpty(this.Name))
      {
        return this.Name;
      }

      return this.Url;
    }
  }

  [XmlRoot(ElementName = "WebLinks")]
  public class UccWebLinks
  {
    /// <summary>
    /// With XmlElement on the list there is no wrapping element: the links appear as repeated Link
    /// children directly under WebLinks.
    /// </summary>
    [XmlElement("Link")]
    public List<UccWebLink> Links { get; set; }
  }

}
