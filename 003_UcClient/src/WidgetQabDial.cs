/*
 * A dial widget for the quick access bar places calls from a text field, a redial popup menu and
 * drag-and-drop. Enter or the call button sends the typed name or number to the server connection,
 * and ESC clears it. The redial button builds a popup from the phone client's redial list, and
 * drops from busy lamp fields or quick dial keys are turned into a call or a key press. The
 * constructor must create the controls before it adds the separator and the contact search
 * controller. Load then sets up prompts, drag-drop and skin, and CalculateLayout places the
 * controls from right to left.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using NLog;
using UccAPI;

namespace UcClient
{
	public class WidgetQabDial : UccDragDropControl, InterfaceWidget
		{
		private readonly UccServerConnection m_serverConnection;
		private readonly BarManager m_barManager;
		private readonly FormMain m_mainForm;
		private readonly ContactSearchController m_contactSearchController;

		/// <summary>
		/// Separator labels filled by WidgetQuickAccessBar.AddSeparator, then resized in
		/// CalculateLayout and reskinned in ApplySkin.
		/// </summary>
		private readonly List<DevExpress.XtraEditors.LabelControl> m_separatorLinesLeftAligned;

		private static readonly Logger m_logger =
			LogManager.GetCurrentClassLogger();
		#region Controls
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.TextEdit textEditDial;
		private SimpleButtonEx buttonMakeCall;
		private SimpleButtonEx simpleButtonRedial;
		private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;
		#endregion

		public WidgetQabDial(
			UccServerConnection serverConnection,
			BarManager barManager,
			FormMain formMain
		)
		{
			m_separatorLinesLeftAligned = new List<DevExpress.XtraEditors.LabelControl>();
			m_serverConnection = serverConnection;
			m_barManager = barManager;
			m_mainForm = formMain;

			// Must run before AddSeparator and the controller below, because textEditDial and
			// dxErrorProvider are null until it has created them.
			InitializeComponent();

			WidgetQuickAccessBar.AddSeparator(this, m_separatorLinesLeftAligned);

			Disposed += WidgetQabDial_Disposed;
			// Attaches contact search to the dial text field, using this widget's error provider
			// for messages.
			m_contactSearchController = new ContactSearchController(
				this,
				textEditDial,
				m_serverConnection,
				formMain,
				m_barManager,
				dxErrorProvider,
				ContactSearchUseCase.ContactSearchDialWidget
			);
		}

		/// <summary>
		/// Unhooks itself first, then disposes the search controller and tears down drag-drop
		/// before the window handle is destroyed.
		/// </summary>
		void WidgetQabDial_Disposed(object sender, EventArgs e)
		{
			Disposed -= WidgetQabDial_Disposed;

			m_contactSearchController.Dispose();
			UnInitializeDragDrop(true);
			DestroyHandle();
		}

		/// <summary>
		/// Called once only, to initialize the UI components.
		/// </summary>
		private void WidgetDial_Load(
			object sender,
			EventArgs e)
		{
			textEditDial.Properties.NullValuePrompt = UccUtils.GetString(
					"DisplayMessageEnterNameOrNumber");
			textEditDial.Properties.NullValuePromptShowForEmptyValue = true;
			simpleButtonRedial.ToolTip = UccUtils.GetString(
				"TooltipRedialButton");
			buttonMakeCall.ToolTip = UccUtils.GetString(
				"TooltipPlaceCallButton");


			// Drag-drop and skin are set up here, after the control has loaded, not in the
			// constructor.
			InitializeDragDrop(true);
			ApplySkin();
		}

		private void buttonMakeCall_Click(
			object sender,
			System.EventArgs e)
		{
			MakeCall();
		}

		internal void SetFocusToEditField()
		{
			textEditDial.Focus();
		}

		/// <summary>
		/// Only an empty field is ignored; whitespace is passed on as typed. The field is cleared
		/// after the call so the next entry starts empty.
		/// </summary>
		private void MakeCall()
		{
			if (String.IsNullOrEmpty(textEditDial.Text))
				return;

			m_logger.Info("Place call to: {0}", textEditDial.Text);
			m_serverConnection.PlaceCallEx(
				textEditDial.Text,
				UccPhoneNumberSource.IsUciCallerId,
				true);
			textEditDial.Text = "";
		}

		private void WidgetDial_ClientSizeChanged(object sender, EventArgs e)
		{
			// The readonly controller is null until the constructor assigns it, so a resize before
			// then is skipped.
			if (m_contactSearchController == null)
			{
				return;
			}
			m_contactSearchController.Offset = new Point(-3, 0);
			// Widens the search popup from the text field's right edge to past the redial button;
			// with designer positions 265 - 171 + 6 = 100.
			m_contactSearchController.AdditionalWidth = 
				simpleButtonRedial.Right - textEditDial.Right + 6;
		}

		#region InterfaceWidget Members

		public WidgetTypes WidgetType
		{
			get
			{
				return WidgetTypes.WidgetQabDial;
			}
		}

		public void CalculateLayout()
		{
			WidgetQuickAccessBar.CalculateLayoutSeparator(m_separatorLinesLeftAligned);

			MinimumSize = UccSkinManager.UpScaleSize(280, 47, true);
			MaximumSize = UccSkinManager.UpScaleSize(320, 82, true);

			buttonMakeCall.Size = UccSkinManager.UpScaleSize(
				44, 20, true);
			simpleButtonRedial.Size = UccSkinManager.UpScaleSize(
				40, 20, true);
			// Layout runs right to left with scaled margins; at scale 1 and width 280 it puts
			// redial at X 225, call at 173, and gives the text field width 173 - 15 - 8 = 150.
			simpleButtonRedial.Location = new System.Drawing.Point(
				Width - simpleButtonRedial.Width - UccSkinManager.UpScale(15, true),
				simpleButtonRedial.Location.Y);
			
			buttonMakeCall.Location = new System.Drawing.Point(
				simpleButtonRedial.Location.X - buttonMakeCall.Width - UccSkinManager.UpScale(8, true),
				buttonMakeCall.Location.Y);
			textEditDial.Left = UccSkinManager.UpScale(15, true);
			textEditDial.Width = buttonMakeCall.Left - textEditDial.Left - UccSkinManager.UpScale(8, true);

			//center buttons in Y direction
			int top = (textEditDial.Height - buttonMakeCall.Height) / 2;
			// Buttons are centred only when the text field is taller than them; otherwise their Y
			// stays as it was.
			if (top > 0)
			{
				buttonMakeCall.Top = simpleButtonRedial.Top = textEditDial.Top + top;
			}
		}

		public void ApplySkin()
		{
			WidgetQuickAccessBar.ApplySkinToSeparator(m_separatorLinesLeftAligned);

			// Call-button images render at 44x20 and redial images at 40x20, matching the button
			// sizes in CalculateLayout.
			Size newSizeSmallButtons = 
				UccSkinManager.UpScaleSize(
				44, 20, true);
			Size newSizeBigButtons =
				UccSkinManager.UpScaleSize(
				40, 20, true);

			buttonMakeCall.ImageLocation =
				DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			buttonMakeCall.ImageRegular =
				UccSkinManager.RenderSvg(
				"CallManager",
				"button_call.svg",
				newSizeSmallButtons,
				false);
			buttonMakeCall.ImagePressed =
				UccSkinManager.RenderSvg(
				"CallManager",
				"button_call_pressed.svg",
				newSizeSmallButtons,
				false);
			buttonMakeCall.ImageMouseOver =
				UccSkinManager.RenderSvg(
				"CallManager",
				"button_call_mo.svg",
				newSizeSmallButtons,
				false);

			simpleButtonRedial.ImageLocation =
				DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			simpleButtonRedial.ImageRegular =
				UccSkinManager.RenderSvg(
				"CallManager",
				"button_redial.svg",
				newSizeBigButtons,
				false);
			simpleButtonRedial.ImageMouseOver =
				UccSkinManager.RenderSvg(
				"CallManager",
				"button_redial_mo.svg",
				newSizeBigButtons,
				false);
			simpleButtonRedial.ImagePressed =
				UccSkinManager.RenderSvg(
				"CallManager",
				"button_redial_pressed.svg",
				newSizeBigButtons,
				false);
		}

		private void textEditDial_KeyPress(
			object sender, 
			KeyPressEventArgs e)
		{
			// ESC only clears the field; Enter goes through MakeCall, which does nothing on an
			// empty field.
			if (e.KeyChar == ((char)27))
			{
				// ESC
				textEditDial.Text = string.Empty;
			}
			else if (e.KeyChar == '\r')
			{
				MakeCall();
			}
		}

		public Image GetPanelIcon()
		{
			return null;
		}

		public string GetPanelTitle()
		{
			return "";
		}

		#endregion InterfaceWidget Members

		#region InterfaceUccEventConsumer Members

		/// <summary>
		/// The widget takes no action on server events.
		/// </summary>
		public void OnUccEvent(UccAPI.UccEventBase uccEvent)
		{
		}

		#endregion InterfaceUccEventConsumer Members

		#region UccDragDropControl Members

		protected override void OnInitDragDropData(out UccDragDropData uccDragDropData)
		{
			uccDragDropData = null;
		}

		//Implement the UccDragDropControl methods
		protected override bool CanDropHere(
			UccDragDropData uccDragDropData, 
			Point mousePosClientCoordinates,
			ref UccDragDropEffect uccDragDropEffect)
		{
			// Only busy lamp field and quick dial drops are accepted, both shown as a place-call
			// effect; every other source is refused.
			switch (uccDragDropData.DragDropSource)
			{
				case UccDragDropSource.DragDropSourceBusyLampField :
					uccDragDropEffect = UccDragDropEffect.DragDropPlaceCall;
					return true;
				case UccDragDropSource.DragDropSourceQuickDial :
					uccDragDropEffect = UccDragDropEffect.DragDropPlaceCall;
					return true;
			}

			return false;
		}

		protected override void DropHere(
			UccDragDropData dragDropData, 
			Point mousePosClientCoordinates, 
			UccDragDropEffect uccDragDropEffect)
		{
			// Drops that were not offered as place-call are ignored.
			if (uccDragDropEffect != UccDragDropEffect.DragDropPlaceCall)
				return;

			switch (dragDropData.DragDropSource)
			{
				case UccDragDropSource.DragDropSourceBusyLampField :
					m_logger.Info("Place call to: {0}", dragDropData.PhoneNumber);
					// A busy lamp field drop dials the dragged number and clears the text field; a
					// quick dial drop presses the function key by id instead of dialing.
					m_serverConnection.PlaceCallWithPhoneEx(
						dragDropData.PhoneNumber, 
						String.Empty,
						UccPhoneNumberSource.IsUciCallerId,
						true);
					textEditDial.Text = "";
					break;
				case UccDragDropSource.DragDropSourceQuickDial :
					m_logger.Info("Press quick dial: {0}", dragDropData.FunctionKeyId);
					m_serverConnection.FunctionKeys.PressQuickDialKey(dragDropData.FunctionKeyId);
					break;
			}
		}

		#endregion UccDragDropControl Members

		private void simpleButtonRedial_Click(
			object sender,
			System.EventArgs e)
		{
			// load redial entries
			List<UccRedialInfo> redialList =
				m_serverConnection.PhoneClient.RedialList;

			var contextMenu = new PopUpMenuEx(m_barManager, true);

			foreach (UccRedialInfo redialInfo in redialList)
			{
				// Entry text is "Name, Number", or just the number when the name is empty. An
				// entry with a name but no number still gets an item, but its empty Tag makes the
				// click handler return.
				string entryText = redialInfo.Name;
				if (String.IsNullOrEmpty(entryText))
				{
					entryText = redialInfo.PhoneNumber;
				}
				else
				{
					entryText = entryText + ", " + redialInfo.PhoneNumber;
				}

				// Entries with neither name nor number get no menu item.
				if (!String.IsNullOrEmpty(entryText))
				{
					BarButtonItem redialMenuItem = new BarButtonItem(
						m_barManager, entryText);
					redialMenuItem.ItemClick += contextMenu_RedialEntryClicked;
					redialMenuItem.Tag = redialInfo.PhoneNumber;
					contextMenu.AddItem(redialMenuItem);
				}
			}

			// Opens 5 pixels right of and 5 below the redial button's bottom-left corner,
			// converted to screen coordinates.
			contextMenu.ShowPopup(
				m_barManager,
				PointToScreen(new Point(simpleButtonRedial.Location.X + 5,
				simpleButtonRedial.Location.Y + simpleButtonRedial.Height + 5)));
		}

		private void contextMenu_RedialEntryClicked(
			object sender,
			DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// The number comes from the Tag set when the menu was built; a non-button item or an
			// empty number places no call.
			BarButtonItem entryMenuItem = e.Item as BarButtonItem;
			if (entryMenuItem == null)
				return;

			string phoneNumber = (string)entryMenuItem.Tag;
			if (String.IsNullOrEmpty(phoneNumber))
				return;

			m_logger.Info("Place call to: {0}", phoneNumber);
			m_serverConnection.PlaceCallEx(
				phoneNumber,
				UccPhoneNumberSource.IsUciCallerId,
				true);
			textEditDial.Text = "";
		}

		protected override void Dispose(bool disposing)
		{
			// The components container owns dxErrorProvider, so disposing it releases that
			// provider.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer positions and sizes here are replaced once CalculateLayout runs with scaled
		/// values.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.textEditDial = new DevExpress.XtraEditors.TextEdit();
			this.buttonMakeCall = new UcClient.SimpleButtonEx();
			this.simpleButtonRedial = new UcClient.SimpleButtonEx();
			this.dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.textEditDial.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// textEditDial
			// 
			this.textEditDial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.textEditDial.Location = new System.Drawing.Point(10, 18);
			this.textEditDial.Name = "textEditDial";
			this.textEditDial.Size = new System.Drawing.Size(161, 20);
			this.textEditDial.TabIndex = 0;
			this.textEditDial.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textEditDial_KeyPress);
			// 
			// buttonMakeCall
			// 
			this.buttonMakeCall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonMakeCall.BackgroundMouseOver = null;
			this.buttonMakeCall.BackgroundPressed = null;
			this.buttonMakeCall.BackgroundRegular = null;
			this.buttonMakeCall.ImageMouseOver = null;
			this.buttonMakeCall.ImagePressed = null;
			this.buttonMakeCall.ImageRegular = null;
			this.buttonMakeCall.Location = new System.Drawing.Point(173, 18);
			this.buttonMakeCall.Name = "buttonMakeCall";
			this.buttonMakeCall.Size = new System.Drawing.Size(44, 20);
			this.buttonMakeCall.TabIndex = 1;
			this.buttonMakeCall.Click += new System.EventHandler(this.buttonMakeCall_Click);
			// 
			// simpleButtonRedial
			// 
			this.simpleButtonRedial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.simpleButtonRedial.BackgroundMouseOver = null;
			this.simpleButtonRedial.BackgroundPressed = null;
			this.simpleButtonRedial.BackgroundRegular = null;
			this.simpleButtonRedial.ImageMouseOver = null;
			this.simpleButtonRedial.ImagePressed = null;
			this.simpleButtonRedial.ImageRegular = null;
			this.simpleButtonRedial.Location = new System.Drawing.Point(225, 18);
			this.simpleButtonRedial.Name = "simpleButtonRedial";
			this.simpleButtonRedial.Size = new System.Drawing.Size(40, 20);
			this.simpleButtonRedial.TabIndex = 5;
			this.simpleButtonRedial.Click += new System.EventHandler(this.simpleButtonRedial_Click);
			// 
			// dxErrorProvider
			// 
			this.dxErrorProvider.ContainerControl = this;
			// 
			// WidgetQabDial
			// 
			this.DoubleBuffered = true;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.simpleButtonRedial);
			this.Controls.Add(this.buttonMakeCall);
			this.Controls.Add(this.textEditDial);
			this.MinimumSize = new System.Drawing.Size(280, 47);
			this.Name = "WidgetQabDial";
			this.Size = new System.Drawing.Size(280, 67);
			this.Load += new System.EventHandler(this.WidgetDial_Load);
			this.ClientSizeChanged += new System.EventHandler(this.WidgetDial_ClientSizeChanged);
			((System.ComponentModel.ISupportInitialize)(this.textEditDial.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
