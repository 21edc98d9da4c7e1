/*
 * Defines a borderless pop-up form that places an optional strip of fixed controls above a
 * bordered, scrollable list, plus two small data holders for message parts and hit results. The
 * constructor rescales the designer layout through UccSkinManager and positions the strip and the
 * bordered panel. CalculateLayout then runs on Load, on Shown, and after list changes while the
 * form is visible. It sizes the scroll area to the first seven list items and widens the form
 * until every item's minimum width fits. Wheel and keyboard helpers scroll the list or act on its
 * highlighted WidgetBusyLampField, deactivation can close the form, and closing notifies
 * DropDownListOwner.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UccAPI;

namespace UcClient
{
	/// <summary>
	/// Holds one chat message with its timestamp, a preformatted short time string and an error
	/// flag; the label field starts out null.
	/// </summary>
	internal class CombinedMessagePart
	{
		internal string ChatMessage;

		internal DateTime Timestamp;

		internal string ShortTimeString;

		internal VisualHyperlinkLabelControl TextBoxMessage;

		internal bool IsErrorMessage;

		internal CombinedMessagePart(string chatMessage, DateTime timestamp, bool isErrorMessage)
		{
			ChatMessage = chatMessage;
			Timestamp = timestamp;
			// The short time string is computed once here, so a later change to Timestamp does not
			// update it.
			ShortTimeString = timestamp.ToShortTimeString();
			TextBoxMessage = null;
			IsErrorMessage = isErrorMessage;
		}
	}

	/// <summary>
	/// Stores a rectangle, a position, a block index and a character exactly as passed to the
	/// constructor.
	/// </summary>
	internal class HitInfo
	{
		internal RectangleF ClientRect;

		internal int Pos;

		internal int BlockIndex;

		internal char HitChar;

		internal HitInfo(RectangleF rect, int pos, int blockIndex, char hitChar)
		{
			ClientRect = rect;
			Pos = pos;
			BlockIndex = blockIndex;
			HitChar = hitChar;
		}
	}

	internal class ColoredElements
	{
	}

	public class VisualDropDownList : XtraForm
	{
		/// <summary>
		/// Gap between the form edge and the bordered panel, scaled by UccSkinManager.UpScale; it
		/// applies on both sides, so widths subtract twice its value.
		/// </summary>
		private int outerBorder = UccSkinManager.UpScale(3, true);

		/// <summary>
		/// Width of the line drawn by panelBorderControl; the scroll area is inset by this amount
		/// on each side.
		/// </summary>
		private int borderSize = UccSkinManager.UpScale(1, true);

		/// <summary>
		/// When true, losing activation closes the form (see VisualDropDownList_Deactivate).
		/// </summary>
		private bool m_closeOnDeactivate = true;

		private bool m_hasFixedItems;

		private bool m_showWithoutActivation;

		private Control m_relatedEditBox;

		private BarManager m_barManager;

		private static NLog.Logger m_logger;

		public IVisualDropDownListOwner DropDownListOwner;

		private IContainer components;

		private XtraScrollableControl xtraScrollableControl;

		private FlowLayoutPanel flowLayoutPanel;

		private PanelWithBorderColor panelBorderControl;

		private FlowLayoutPanel panelFixedItems;

		/// <summary>
		/// Lets the caller choose, through the constructor, whether showing the form takes
		/// activation from the currently active window.
		/// </summary>
		protected override bool ShowWithoutActivation
		{
			get
			{
				return m_showWithoutActivation;
			}
		}

		public VisualDropDownList(List<Control> fixedListItems, bool closeOnDeativate, Control relatedEditBox, bool showWithoutActivation, BarManager barManager)
		{
			m_closeOnDeactivate = closeOnDeativate;
			m_showWithoutActivation = showWithoutActivation;
			m_relatedEditBox = relatedEditBox;
			m_hasFixedItems = (fixedListItems != null && fixedListItems.Count > 0);
			m_barManager = barManager;
			// InitializeComponent must run first, because the following lines rescale the
			// positions and sizes it sets.
			InitializeComponent();
			base.ClientSize = UccSkinManager.UpScaleSize(284, 262, true);
			xtraScrollableControl.Location = UccSkinManager.UpScalePoint(30, 18);
			xtraScrollableControl.Size = UccSkinManager.UpScaleSize(186, 128, true);
			flowLayoutPanel.Location = UccSkinManager.UpScalePoint(15, 13);
			flowLayoutPanel.Size = UccSkinManager.UpScaleSize(150, 100, true);
			panelBorderControl.BorderSize = UccSkinManager.UpScale(1, true);
			panelBorderControl.Location = UccSkinManager.UpScalePoint(12, 89);
			panelBorderControl.Size = UccSkinManager.UpScaleSize(241, 161, true);
			panelFixedItems.Location = UccSkinManager.UpScalePoint(28, 35);
			panelFixedItems.Size = UccSkinManager.UpScaleSize(200, 19, true);
			// The bordered panel spans the client width minus the outer gap on both sides; at a
			// scale of 1, 284 - 2 * 3 gives 278.
			panelBorderControl.Width = base.ClientSize.Width - 2 * outerBorder;
			panelBorderControl.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
			panelBorderControl.Margin = new Padding(0);
			panelFixedItems.Parent = this;
			xtraScrollableControl.Parent = panelBorderControl;
			// With fixed items, the strip sits at the top-left inset and the bordered panel is
			// pushed down by the strip's height, so the two do not overlap.
			if (m_hasFixedItems && fixedListItems != null)
			{
				panelFixedItems.Visible = true;
				panelFixedItems.Location = new Point(outerBorder, outerBorder);
				panelFixedItems.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
				panelFixedItems.Margin = new Padding(0);
				panelFixedItems.Width = base.ClientSize.Width - 2 * borderSize;
				int fixedItemsHeight = 0;
				foreach (Control fixedListItem in fixedListItems)
				{
					fixedListItem.Margin = UccSkinManager.UpScalePadding(6, 3, 6, 3);
					// Each item's height includes its top and bottom margins; at a scale of 1,
					// items 20 and 24 high with 3-pixel margins give a strip of 26 + 30 = 56.
					int itemHeight = fixedListItem.Margin.Top + fixedListItem.Height + fixedListItem.Margin.Bottom;
					fixedItemsHeight += itemHeight;
					panelFixedItems.Controls.Add(fixedListItem);
				}
				panelFixedItems.Height = fixedItemsHeight;
				panelBorderControl.Location = new Point(outerBorder, outerBorder + panelFixedItems.Height);
				// The bordered panel takes the height that remains below the strip inside the
				// outer gap.
				panelBorderControl.Height = base.ClientSize.Height - 2 * outerBorder - panelFixedItems.Height;
				xtraScrollableControl.Width = panelBorderControl.ClientSize.Width - 2 * borderSize;
				xtraScrollableControl.Height = panelBorderControl.ClientSize.Height - 2 * borderSize;
				xtraScrollableControl.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
				xtraScrollableControl.Margin = new Padding(0);
				xtraScrollableControl.Location = new Point(borderSize, borderSize);
			}
			else
			{
				// Without fixed items, the strip is hidden with zero height and the bordered panel
				// starts directly at the outer inset.
				panelFixedItems.Visible = false;
				panelFixedItems.Height = 0;
				panelFixedItems.Margin = new Padding(0);
				panelFixedItems.Width = base.ClientSize.Width - 2 * borderSize;
				panelFixedItems.Location = new Point(0, 0);
				panelBorderControl.Location = new Point(outerBorder, outerBorder);
				panelBorderControl.Height = base.ClientSize.Height - 2 * outerBorder;
				xtraScrollableControl.Width = panelBorderControl.ClientSize.Width - 2 * borderSize;
				xtraScrollableControl.Height = panelBorderControl.ClientSize.Height - 2 * borderSize;
				xtraScrollableControl.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
				xtraScrollableControl.Margin = new Padding(0);
				xtraScrollableControl.Location = new Point(borderSize, borderSize);
			}
			// The list panel is moved into the scroll area at its origin and made as wide as the
			// scroll area's client area.
			flowLayoutPanel.Parent = xtraScrollableControl;
			flowLayoutPanel.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
			flowLayoutPanel.Width = xtraScrollableControl.ClientSize.Width;
			flowLayoutPanel.Margin = new Padding(0);
			flowLayoutPanel.Location = new Point(0, 0);
			// Colours come from two skin formats: the pop-up format for the form, border and fixed
			// strip, and the function-key background for the scroll area.
			UccSkinFormat format = UccSkinManager.GetFormat("CallManager", "PopUpWindow");
			UccSkinFormat keyBackgroundFormat = UccSkinManager.GetFormat("FunctionKeys", "FunctionKeyBackground");
			base.Appearance.BackColor = format.BackColor;
			panelBorderControl.BorderColor = format.BorderColor;
			panelBorderControl.BorderSize = borderSize;
			panelFixedItems.BackColor = format.BackColor;
			xtraScrollableControl.Appearance.BackColor = keyBackgroundFormat.BackColor;
			DropDownListOwner = null;
			// Wheel events on the form are converted to screen coordinates and passed to
			// OnFormMouseWheel.
			MouseWheel += Form_MouseWheel;
			base.Disposed += VisualDropDownList_Disposed;
		}

		/// <summary>
		/// Detaches its own handlers and disposes every list and fixed item, since the panels are
		/// cleared first and cleared controls are no longer disposed together with the form.
		/// </summary>
		private void VisualDropDownList_Disposed(object sender, EventArgs e)
		{
			m_relatedEditBox = null;
			m_barManager = null;
			MouseWheel -= Form_MouseWheel;
			base.Disposed -= VisualDropDownList_Disposed;
			// Children are copied out before clearing, because disposing a control while
			// enumerating a Controls collection would change that collection.
			List<Control> list = new List<Control>();
			foreach (Control control in flowLayoutPanel.Controls)
			{
				list.Add(control);
			}
			flowLayoutPanel.Controls.Clear();
			foreach (Control control in panelFixedItems.Controls)
			{
				list.Add(control);
			}
			panelFixedItems.Controls.Clear();
			foreach (Control item in list)
			{
				// Each item is disposed on its own and exceptions are swallowed, so one failing
				// item does not stop the rest from being released.
				try
				{
					if (!item.IsDisposed)
					{
						item.Dispose();
					}
				}
				catch (Exception)
				{
				}
			}
			list.Clear();
			DestroyHandle();
		}

		private void Form_MouseWheel(object sender, MouseEventArgs e)
		{
			Point pos = PointToScreen(e.Location);
			OnFormMouseWheel(pos, e.Delta);
		}

		/// <summary>
		/// Appends controls to the scrolling list, or inserts them at the front in their given
		/// order, then resets the margins of every item.
		/// </summary>
		public void AddListItems(List<Control> listItems, bool insertAtFirstPosition)
		{
			if (base.IsDisposed)
			{
				return;
			}
			int insertIndex = 0;
			foreach (Control listItem in listItems)
			{
				flowLayoutPanel.Controls.Add(listItem);
				if (insertAtFirstPosition)
				{
					// A running index keeps the batch order: inserting A and B before an existing
					// X gives A, B, X rather than B, A, X.
					flowLayoutPanel.Controls.SetChildIndex(listItem, insertIndex++);
				}
			}
			// Margins are reapplied to all items because a front insert changes which item is
			// first; only the first item gets a top margin, so items end up 6 scaled pixels apart.
			bool isFirst = true;
			foreach (Control control in flowLayoutPanel.Controls)
			{
				if (isFirst)
				{
					control.Margin = UccSkinManager.UpScalePadding(6, 6, 6, 6);
					isFirst = false;
					continue;
				}
				control.Margin = UccSkinManager.UpScalePadding(6, 0, 6, 6);
			}
			// Layout is recomputed only while the form is visible; otherwise the passes on Load
			// and Shown handle it.
			if (base.Visible)
			{
				CalculateLayout();
			}
		}

		/// <summary>
		/// Detaches all scrolling items without disposing them and returns them, so the caller now
		/// owns them; returns null once the form is disposed.
		/// </summary>
		public List<Control> RevokeAllScrollingListItems()
		{
			if (base.IsDisposed)
			{
				return null;
			}
			List<Control> list = new List<Control>();
			foreach (Control control in flowLayoutPanel.Controls)
			{
				list.Add(control);
			}
			flowLayoutPanel.Controls.Clear();
			CalculateLayout();
			return list;
		}

		/// <summary>
		/// Removes and disposes all scrolling items, skipping items that are already disposed and
		/// ignoring any failure per item.
		/// </summary>
		public void RemoveAllScrollingListItems()
		{
			if (base.IsDisposed)
			{
				return;
			}
			List<Control> list = new List<Control>();
			foreach (Control control in flowLayoutPanel.Controls)
			{
				list.Add(control);
			}
			flowLayoutPanel.Controls.Clear();
			foreach (Control item in list)
			{
				try
				{
					if (!item.IsDisposed)
					{
						item.Dispose();
					}
				}
				catch (Exception)
				{
				}
			}
			list.Clear();
			if (base.Visible)
			{
				CalculateLayout();
			}
		}

		private void VisualDropDownList_Load(object sender, EventArgs e)
		{
			CalculateLayout();
		}

		/// <summary>
		/// Sizes the panels and the form to their content, repeating whenever an item cannot reach
		/// its MinimumSize width, and grows the form by the largest shortfall on each pass.
		/// </summary>
		private void CalculateLayout()
		{
			SuspendLayout();
			int widthShortfall;
			do
			{
				widthShortfall = 0;
				int fixedItemsHeight = 0;
				int listItemsHeight = 0;
				int visibleItemsHeight = 0;
				int itemIndex = 0;
				foreach (Control control in panelFixedItems.Controls)
				{
					Padding margin = control.Margin;
					int top = margin.Top;
					int height = control.Height;
					margin = control.Margin;
					int bottom = margin.Bottom;
					int outerHeight = top + height + bottom;
					fixedItemsHeight += outerHeight;
				}
				panelFixedItems.Height = fixedItemsHeight;
				foreach (Control control in flowLayoutPanel.Controls)
				{
					Padding margin = control.Margin;
					int top = margin.Top;
					int height = control.Height;
					margin = control.Margin;
					int bottom = margin.Bottom;
					int outerHeight = top + height + bottom;
					listItemsHeight += outerHeight;
					// Only the first seven items count toward the visible height; ten items each
					// 30 high give a list 300 high inside a 210-high scroll area.
					if (itemIndex < 7)
					{
						visibleItemsHeight += outerHeight;
					}
					itemIndex++;
				}
				flowLayoutPanel.Height = listItemsHeight;
				xtraScrollableControl.Height = visibleItemsHeight;
				// The chrome height is the part of the form not taken by the strip or the bordered
				// panel; it is measured before the panel is resized and added back afterwards.
				int formChromeHeight = base.Size.Height - panelFixedItems.Height - panelBorderControl.Height;
				// The frame height is the panel's outer height minus its client height, so the new
				// panel height wraps the scroll area plus one border line above and one below.
				int panelFrameHeight = panelBorderControl.Height - panelBorderControl.ClientSize.Height;
				panelBorderControl.Height = panelFrameHeight + borderSize + xtraScrollableControl.Height + borderSize;
				panelBorderControl.Width = base.ClientSize.Width - 2 * outerBorder;
				panelFixedItems.Width = base.ClientSize.Width - 2 * borderSize;
				xtraScrollableControl.Width = panelBorderControl.Width - 2 * borderSize;
				flowLayoutPanel.Width = xtraScrollableControl.ClientSize.Width;
				base.Height = formChromeHeight + panelBorderControl.Height + panelFixedItems.Height;
				foreach (Control control in panelFixedItems.Controls)
				{
					Padding margin = control.Margin;
					int left = margin.Left;
					margin = control.Margin;
					int right = margin.Right;
					int horizontalMargin = left + right;
					int availableWidth = panelFixedItems.ClientSize.Width - horizontalMargin;
					// A too-narrow item records how many pixels it lacks; 200 available against a
					// minimum of 230 gives 30, so the form is widened by 30 before the next pass.
					if (availableWidth < control.MinimumSize.Width)
					{
						int itemShortfall = control.MinimumSize.Width - availableWidth;
						widthShortfall = Math.Max(widthShortfall, itemShortfall);
					}
					control.Width = availableWidth;
				}
				foreach (Control control in flowLayoutPanel.Controls)
				{
					Padding margin = control.Margin;
					int left = margin.Left;
					margin = control.Margin;
					int right = margin.Right;
					int horizontalMargin = left + right;
					int availableWidth = flowLayoutPanel.ClientSize.Width - horizontalMargin;
					if (availableWidth < control.MinimumSize.Width)
					{
						int itemShortfall = control.MinimumSize.Width - availableWidth;
						widthShortfall = Math.Max(widthShortfall, itemShortfall);
					}
					control.Width = availableWidth;
				}
				// The loop ends only after a pass with no shortfall; with no items it runs once.
				if (widthShortfall != 0)
				{
					base.Width += widthShortfall;
				}
			}
			while (widthShortfall != 0);
			ResumeLayout();
		}

		/// <summary>
		/// Scrolls only when the screen point lies over the scroll area and its vertical bar is
		/// shown; the wheel delta is subtracted from the value and the result is clamped.
		/// </summary>
		internal void OnFormMouseWheel(Point screenPos, int delta)
		{
			Rectangle rectangle = RectangleToScreen(xtraScrollableControl.Bounds);
			if (!rectangle.Contains(screenPos))
			{
				return;
			}
			Point point = PointToClient(screenPos);
			if (!xtraScrollableControl.Bounds.Contains(point) || !((XtraScrollProperties)xtraScrollableControl.VerticalScroll).Visible)
			{
				return;
			}
			int minimum = ((XtraScrollProperties)xtraScrollableControl.VerticalScroll).Minimum;
			int maximum = ((XtraScrollProperties)xtraScrollableControl.VerticalScroll).Maximum;
			// With a value of 200 and a delta of 120 the result is 80; with a value of 50 the
			// result is -70, which is clamped to the minimum.
			int newValue = ((XtraScrollProperties)xtraScrollableControl.VerticalScroll).Value - delta;
			if (newValue > maximum)
			{
				newValue = maximum;
			}
			if (newValue < minimum)
			{
				newValue = minimum;
			}
			((XtraScrollProperties)xtraScrollableControl.VerticalScroll).Value = newValue;
		}

		/// <summary>
		/// Treats a WidgetBusyLampField with ShowMouseOver set as highlighted; controls of other
		/// types are skipped.
		/// </summary>
		internal void SelectNextScrollingListItem(bool directionDown)
		{
			List<WidgetBusyLampField> items = new List<WidgetBusyLampField>();
			WidgetBusyLampField highlightedItem = null;
			WidgetBusyLampField nextItem = null;
			int highlightedIndex = -1;
			foreach (object current in flowLayoutPanel.Controls)
			{
				WidgetBusyLampField item = current as WidgetBusyLampField;
				if (item != null)
				{
					items.Add(item);
					// Every highlighted item is cleared, but only the first one is the starting
					// point for the move.
					if (item.ShowMouseOver)
					{
						if (highlightedItem == null)
						{
							highlightedItem = item;
							highlightedIndex = items.Count - 1;
						}
						item.OnKeyboardSelected(false);
					}
				}
			}
			// Moving down from the last item, or with nothing highlighted, wraps to the first
			// item; moving up from the first item, or from nothing, wraps to the last; with no
			// items nothing is selected.
			if (directionDown)
			{
				if (highlightedItem != null && highlightedIndex + 1 < items.Count)
				{
					nextItem = items[highlightedIndex + 1];
				}
				else if (items.Count > 0)
				{
					nextItem = items[0];
				}
			}
			else if (highlightedItem != null && highlightedIndex > 0)
			{
				nextItem = items[highlightedIndex - 1];
			}
			else if (items.Count > 0)
			{
				nextItem = items[items.Count - 1];
			}
			if (nextItem != null)
			{
				nextItem.OnKeyboardSelected(true);
			}
		}

		/// <summary>
		/// Acts only on the first highlighted item, and does nothing when no item is highlighted.
		/// </summary>
		internal void ConfirmSelectedScrollingListItem()
		{
			foreach (object current in flowLayoutPanel.Controls)
			{
				WidgetBusyLampField widgetBusyLampField = current as WidgetBusyLampField;
				if (widgetBusyLampField != null && widgetBusyLampField.ShowMouseOver)
				{
					widgetBusyLampField.OnEnterPressed();
					break;
				}
			}
		}

		/// <summary>
		/// Opens the context menu of the first highlighted item only; does nothing when no item is
		/// highlighted.
		/// </summary>
		internal void ShowContextMenuSelectedScrollingListItem()
		{
			foreach (object current in flowLayoutPanel.Controls)
			{
				WidgetBusyLampField widgetBusyLampField = current as WidgetBusyLampField;
				if (widgetBusyLampField != null && widgetBusyLampField.ShowMouseOver)
				{
					widgetBusyLampField.ShowContextMenuPressed();
					break;
				}
			}
		}

		/// <summary>
		/// The owner is read once into a local, and any exception from its callback is logged so
		/// that closing still completes.
		/// </summary>
		private void VisualDropDownList_FormClosed(object sender, FormClosedEventArgs e)
		{
			IVisualDropDownListOwner dropDownListOwner = DropDownListOwner;
			try
			{
				if (dropDownListOwner != null)
				{
					dropDownListOwner.DropDownListClosed();
				}
			}
			catch (Exception exception)
			{
				m_logger.ErrorException("Exception on notifying drop down list owner.", exception);
			}
		}

		private void VisualDropDownList_Leave(object sender, EventArgs e)
		{
		}

		private void VisualDropDownList_FormClosing(object sender, FormClosingEventArgs e)
		{
		}

		/// <summary>
		/// When enabled, activating any other window closes this pop-up.
		/// </summary>
		private void VisualDropDownList_Deactivate(object sender, EventArgs e)
		{
			if (m_closeOnDeactivate)
			{
				Close();
			}
		}

		/// <summary>
		/// Recomputes layout once the form is displayed, in addition to the pass on Load.
		/// </summary>
		private void VisualDropDownList_Shown(object sender, EventArgs e)
		{
			CalculateLayout();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the unscaled designer layout and hooks the deactivate, closing, load, shown and
		/// leave handlers; the constructor then rescales and repositions these controls.
		/// </summary>
		private void InitializeComponent()
		{
			xtraScrollableControl = new XtraScrollableControl();
			flowLayoutPanel = new FlowLayoutPanel();
			panelBorderControl = new PanelWithBorderColor();
			panelFixedItems = new FlowLayoutPanel();
			((Control)xtraScrollableControl).SuspendLayout();
			panelBorderControl.SuspendLayout();
			SuspendLayout();
			((Control)xtraScrollableControl).Controls.Add(flowLayoutPanel);
			((Control)xtraScrollableControl).Location = new System.Drawing.Point(30, 18);
			((Control)xtraScrollableControl).Name = "xtraScrollableControl";
			((Control)xtraScrollableControl).Size = new System.Drawing.Size(186, 128);
			((Control)xtraScrollableControl).TabIndex = 0;
			flowLayoutPanel.Location = new System.Drawing.Point(15, 13);
			flowLayoutPanel.Name = "flowLayoutPanel";
			flowLayoutPanel.Size = new System.Drawing.Size(150, 100);
			flowLayoutPanel.TabIndex = 0;
			panelBorderControl.BorderColor = System.Drawing.Color.Transparent;
			panelBorderControl.BorderSize = 1;
			panelBorderControl.Controls.Add(xtraScrollableControl);
			panelBorderControl.Location = new System.Drawing.Point(12, 89);
			panelBorderControl.Name = "panelBorderControl";
			panelBorderControl.Size = new System.Drawing.Size(241, 161);
			panelBorderControl.TabIndex = 1;
			panelFixedItems.Location = new System.Drawing.Point(28, 35);
			panelFixedItems.Name = "panelFixedItems";
			panelFixedItems.Size = new System.Drawing.Size(200, 19);
			panelFixedItems.TabIndex = 1;
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			base.ClientSize = new System.Drawing.Size(284, 262);
			base.Controls.Add(panelFixedItems);
			base.Controls.Add(panelBorderControl);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			base.Name = "VisualDropDownList";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			Text = "VisualDropDownList";
			Deactivate += new System.EventHandler(VisualDropDownList_Deactivate);
			FormClosing += new System.Windows.Forms.FormClosingEventHandler(VisualDropDownList_FormClosing);
			FormClosed += new System.Windows.Forms.FormClosedEventHandler(VisualDropDownList_FormClosed);
			base.Load += new System.EventHandler(VisualDropDownList_Load);
			base.Shown += new System.EventHandler(VisualDropDownList_Shown);
			base.Leave += new System.EventHandler(VisualDropDownList_Leave);
			((Control)xtraScrollableControl).ResumeLayout(false);
			panelBorderControl.ResumeLayout(false);
			ResumeLayout(false);
		}

		static VisualDropDownList()
		{
			// Creates the shared logger used when notifying the owner fails.
			m_logger = LogManager.GetCurrentClassLogger();
		}
	}
}
