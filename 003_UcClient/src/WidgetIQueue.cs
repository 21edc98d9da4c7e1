/*
 * Shows one call queue group as a dashboard: a statistics strip, a table of logged-in agents, and
 * a tabbed grid of calls. Each agent row holds a busy-lamp key and a panel for the call that agent
 * is handling. The tabs list waiting, answered and unanswered calls. Server events enter through
 * OnUccEvent, are filtered by GroupId and update the agent list (_queueAgents), the tracked calls
 * (_queueCalls) and the waiting-call grid source (_queueCallList). Call panels are found by row
 * index, so row i must belong to _queueAgents[i], which RefreshAgents restores after sorting by
 * name. A one-second timer rewrites durations while calls are tracked.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using NLog;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.ComponentModel;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using System.Timers;
using DevExpress.XtraBars;
using UccAPI;
using UccSipPhone;
using Timer = System.Windows.Forms.Timer;

namespace UcClient
{
    /// <summary>
    /// Its public members CalculateLayout, ApplySkin, GetPanelIcon, GetPanelTitle and OnUccEvent
    /// are the entry points for the hosting form. ApplySkin also runs from the Load handler, so
    /// skin-dependent controls exist before agents are laid out.
    /// </summary>
    public class WidgetIQueue : XtraUserControl, InterfaceWidget
    {
        /// <summary>
        /// The same connection is used to request queue data (GetQueues, GetQueueAgents,
        /// GetQueueCalls, GetCallList) and to act on calls (PlaceCallWithPhoneEx, GrabQueueCall).
        /// </summary>
        private readonly UccServerConnection _serverConnection;
        private readonly BarManager _barManager;
        /// <summary>
        /// Used to tell whether a function key belongs to the signed-in user and to close this
        /// panel when that user is removed from the queue.
        /// </summary>
        private readonly FormMain _mainForm;

        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// GetStatisticsContent follows this index path. Child 0 of a statistics panel is its inner
        /// table. Child 1 of that table is the value label, because the key label is added to it
        /// first.
        /// </summary>
        private const int IndexStatisticsTable = 0;
        private const int IndexStatisticsContent = 1;

        /// <summary>
        /// These hold the last values received from the server. HandleQueueStatistics compares new
        /// values against them so only changed labels are rewritten, and GenerateStatisticsPanels
        /// reads them for the initial text.
        /// </summary>
        private int _numberUnansweredCalls;
        private int _numberCallersInQueue;
        private int _numberTotalCalls;
        private int _numberMissedCalls;
        private int _numberFreeAgents;
        private int _averageWaitingTime;

        /// <summary>
        /// Column positions in tableLayoutPanelAgents: the busy-lamp widget goes in column 0, and
        /// the call panel or placeholder goes in column 1 of the same row.
        /// </summary>
        private const int AgentsColumn = 0;
        private const int CallsColumn = 1;
        /// <summary>
        /// The agents shown, in display order. After RefreshAgents, row i of tableLayoutPanelAgents
        /// belongs to _queueAgents[i], and AssociateCall and DissociateCall find rows through
        /// IndexOf on this list.
        /// </summary>
        private List<QueueAgent> _queueAgents = new List<QueueAgent>();
        /// <summary>
        /// Every tracked call of this group, including connected calls that no longer appear in the
        /// waiting grid. The duration timer walks this list and runs only while it is not empty.
        /// </summary>
        private BindingList<QueueCall> _queueCalls = new BindingList<QueueCall>();
        /// <summary>
        /// Grid source for the queue tab: waiting calls only, sorted by Position. SortQueueCallList
        /// replaces this instance on each change, so the grid has to be rebound to see it.
        /// </summary>
        private BindingList<QueueCall> _queueCallList = new BindingList<QueueCall>();

        /// <summary>
        /// Today's inbound calls of this group as loaded by SetCallLists. New entries are inserted
        /// at index 0, so the newest stays first, matching the descending start-time sort of the
        /// load.
        /// </summary>
        private List<UccCallListEntry> _totalCallList = new List<UccCallListEntry>();
        /// <summary>
        /// Tab sources built from _totalCallList. SetCallLists replaces both with new instances,
        /// and HandleQueueCallList inserts single entries into them.
        /// </summary>
        private BindingList<UccCallListEntry> _unansweredCallList = new BindingList<UccCallListEntry>();
        private BindingList<UccCallListEntry> _answeredCallList = new BindingList<UccCallListEntry>();

        /// <summary>
        /// Options for the next GetCallList request. SetCallListFilterOptions rebuilds them before
        /// each load, so the date range follows the current day.
        /// </summary>
        private CallListFilterOptions _filterOptions = new CallListFilterOptions();

        /// <summary>
        /// Caption and value pairs for the statistics strip, in QueueStatisticsPanelIndexes order.
        /// The list's Count sets how many columns the bottom separator spans.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> _iQueueStatistics = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// The horizontal lines of the bottom separator, kept so AdjustBottomSeparator can stretch
        /// them to the statistics table width when the widget is resized.
        /// </summary>
        private readonly List<LabelControl> _bottomSeparators = new List<LabelControl>();

        /// <summary>
        /// Both values are derived in ApplySkin. _cellHeight is used for every agent row style and
        /// to compute the agents table height.
        /// </summary>
        private int _cellHeight;
        private float _cellWidthPercent;
        /// <summary>
        /// A scaled gap that ApplySkin adds into _cellHeight so stacked keys do not touch.
        /// </summary>
        private readonly int _marginBetweenKeys = UccSkinManager.UpScale(2);

        public WidgetTypes WidgetType => WidgetTypes.WidgetIQueue;
        public string GroupId { get; }
        public string GroupName { get; set; }

        /// <summary>
        /// Absolute indexes of the action columns: the place-call column in gridViewCallList and
        /// the grab column in gridViewQueueCallList. They match the order of the Columns.AddRange
        /// calls.
        /// </summary>
        private const int ColumnIndexMakeCall = 3;
        private const int ColumnIndexPickupCall = 4;

        /// <summary>
        /// Time of the last call placed from the call list. It starts at construction time, so a
        /// click within the first second after the widget is created is ignored as well.
        /// </summary>
        private DateTime _lastTimestampPlaceCallToRowEntry = DateTime.Now;
        /// <summary>
        /// Hover state for the action cell under the mouse; -1 or null means none. The current cell
        /// is drawn with the hover icon. The previous cell is remembered so it can be invalidated
        /// and redrawn in its normal look.
        /// </summary>
        private int _prevRowHandle = -1;
        private GridColumn _prevColumn;
        private int _currentRowHandle = -1;
        private GridColumn _currentColumn;

        private IContainer components;
        private PanelControl panelControlWidgetBackground;
        private TableLayoutPanel tableLayoutPanelQueue;
        private TableLayoutPanel tableLayoutPanelStatistics;
        private XtraScrollableControl xtraScrollableControlAgents;
        private TableLayoutPanel tableLayoutPanelAgents;
        private XtraTabControl xtraTabControlCall;
        private GridControl gridControlCall;
        private GridView gridViewQueueCallList;
        private GridView gridViewCallList;
        private GridColumn columnQueueName;
        private GridColumn columnQueueNumber;
        private GridColumn columnQueueTime;
        private GridColumn columnQueueWaitTime;
        private GridColumn columnQueueGrabCall;
        private GridColumn columnName;
        private GridColumn columnNumber;
        private GridColumn columnDateTime;
        private GridColumn columnPlaceCall;
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread and may update controls directly.
        /// </summary>
        private Timer timerCallDuration;

        /// <summary>
        /// Values are tab page indexes and must follow the order of the three TabPages.Add calls in
        /// InitializeComponent.
        /// </summary>
        private enum QueueCallListTabs
        {
            Queue = 0,
            Answered = 1,
            Unanswered = 2
        }

        /// <summary>
        /// Values are indexes into tableLayoutPanelStatistics.Controls. They must follow the order
        /// in which GenerateStatisticsPanels adds the five panels; the bottom separator added after
        /// them sits at index 5.
        /// </summary>
        private enum QueueStatisticsPanelIndexes
        {
            CallersInQueue = 0,
            FreeAgents = 1,
            MissedUnansweredCalls = 2,
            AverageWaitingTime = 3,
            TotalCalls = 4
        }

        /// <summary>
        /// After the controls are built, the three Handle* calls without an argument only request
        /// this group's statistics, agents and calls from the connection. OnUccEvent later passes
        /// matching lists into the same methods. Statistics panels exist only after ApplySkin, so
        /// values arriving earlier are kept only in the counter fields.
        /// </summary>
        public WidgetIQueue(UccServerConnection serverConnection, BarManager barManager, FormMain mainForm, string groupId, string groupName)
        {
            _serverConnection = serverConnection;
            _barManager = barManager;
            _mainForm = mainForm;

            GroupId = groupId;
            GroupName = groupName;

            InitializeComponent();

            HandleQueueStatistics();
            HandleAgentsInQueue();
            HandleCallsInQueue();

            Disposed += WidgetIQueue_Disposed;
        }

        /// <summary>
        /// Runs the same three sizing steps as the Load handler: agents table height and rows,
        /// fixed action column widths, and grid row heights.
        /// </summary>
        public void CalculateLayout()
        {
            AdjustTableLayoutPanelAgents();
            SetColumnWidths();
            SetGridViewHeights();
        }

        public void ApplySkin()
        {
            // The old vertical separator between the agents and calls columns is removed before a
            // new one is added, so repeated skin changes do not stack separators. The new one sits
            // in column 1 and spans rows 1 and 2 of tableLayoutPanelQueue.
            RemoveSeparators(tableLayoutPanelQueue);
            AddSeparator(tableLayoutPanelQueue, UccSkinManager.UpScale(30), 1, 1, 2, new Padding(1, 0, 1, 0));
            // Rebuilds the statistics strip from the current counter values so new skin fonts and
            // colors apply to it.
            GenerateStatisticsPanels();
            xtraScrollableControlAgents.Appearance.BackColor = UccSkinManager.GetColor(UccColors.UccControlBackgroundColor);

            // Both grids receive the same table colors. Focused, selected and hide-selection rows
            // share the selected-row style, so a selected row looks the same whether or not the
            // grid has focus.
            var empty = UccSkinManager.GetFormat("Tables", "TableEmptySpace");
            var evenRow = UccSkinManager.GetFormat("Tables", "EvenRow");
            var oddRow = UccSkinManager.GetFormat("Tables", "OddRow");
            var selectedRow = UccSkinManager.GetFormat("Tables", "SelectedRow");
            var header = UccSkinManager.GetFormat("Tables", "Header");


            gridViewCallList.Appearance.Empty.BackColor = empty.BackColor;
            gridViewCallList.Appearance.EvenRow.BackColor = evenRow.BackColor;
            gridViewCallList.Appearance.OddRow.BackColor = oddRow.BackColor;

            gridViewCallList.Appearance.FocusedRow.BackColor = selectedRow.BackColor;
            gridViewCallList.Appearance.HideSelectionRow.BackColor = selectedRow.BackColor;
            gridViewCallList.Appearance.SelectedRow.BackColor = selectedRow.BackColor;

            gridViewCallList.Appearance.HeaderPanel.ForeColor = header.ForeColor;
            gridViewCallList.Appearance.EvenRow.ForeColor = evenRow.ForeColor;
            gridViewCallList.Appearance.OddRow.ForeColor = oddRow.ForeColor;

            gridViewCallList.Appearance.FocusedRow.ForeColor = selectedRow.ForeColor;
            gridViewCallList.Appearance.HideSelectionRow.ForeColor = selectedRow.ForeColor;
            gridViewCallList.Appearance.SelectedRow.ForeColor = selectedRow.ForeColor;

            gridViewQueueCallList.Appearance.Empty.BackColor = empty.BackColor;
            gridViewQueueCallList.Appearance.EvenRow.BackColor = evenRow.BackColor;
            gridViewQueueCallList.Appearance.OddRow.BackColor = oddRow.BackColor;

            gridViewQueueCallList.Appearance.FocusedRow.BackColor = selectedRow.BackColor;
            gridViewQueueCallList.Appearance.HideSelectionRow.BackColor = selectedRow.BackColor;
            gridViewQueueCallList.Appearance.SelectedRow.BackColor = selectedRow.BackColor;

            gridViewQueueCallList.Appearance.HeaderPanel.ForeColor = header.ForeColor;
            gridViewQueueCallList.Appearance.EvenRow.ForeColor = evenRow.ForeColor;
            gridViewQueueCallList.Appearance.OddRow.ForeColor = oddRow.ForeColor;

            gridViewQueueCallList.Appearance.FocusedRow.ForeColor = selectedRow.ForeColor;
            gridViewQueueCallList.Appearance.HideSelectionRow.ForeColor = selectedRow.ForeColor;
            gridViewQueueCallList.Appearance.SelectedRow.ForeColor = selectedRow.ForeColor;

            // This gives each agents-table column an equal share; with ColumnCount 2 it is 1 / 2 *
            // 100 = 50 percent.
            _cellWidthPercent = 1f / tableLayoutPanelAgents.ColumnCount * 100f;
            // The row height is the configured key height plus the key gap plus this control's top
            // and bottom margins. SetRowStyleHeight and AdjustTableLayoutPanelAgents apply it to
            // every row.
            _cellHeight = VisualFunctionKeyEdit.DefaultHeightConfiguredKey + _marginBetweenKeys + Margin.Top + Margin.Bottom;

            // Column styles are cleared and rebuilt with the computed percent so their count
            // matches ColumnCount.
            tableLayoutPanelAgents.ColumnStyles.Clear();
            SetRowStyleHeight();

            for (var i = 0; i <= tableLayoutPanelAgents.ColumnCount - 1; i++)
            {
                tableLayoutPanelAgents.ColumnStyles.Add(new ColumnStyle { SizeType = SizeType.Percent, Width = _cellWidthPercent });
            }
        }

        /// <summary>
        /// The icon is rendered at a scaled 44 by 22, then its canvas is widened by 4 scaled pixels
        /// on the right.
        /// </summary>
        public Image GetPanelIcon()
        {
            return ImageUtils.EnlargeCanvas(
                UccSkinManager.RenderSvg("Panels", "window_option_IQ.svg", UccSkinManager.UpScaleSize(44, 22)),
                UccSkinManager.UpScalePadding(0, 0, 4, 0));
        }

        /// <summary>
        /// Inserts the group name, wrapped in low and high double quotation marks, into the
        /// localized title format.
        /// </summary>
        public string GetPanelTitle()
        {
            return String.Format(UccUtils.GetString("TitleIQueue"), "„" + GroupName + "“");
        }

        /// <summary>
        /// Each case checks the event's runtime type and drops events that do not belong to this
        /// group before calling a handler. Event types not listed are ignored.
        /// </summary>
        public void OnUccEvent(UccEventBase uccEvent)
        {
            switch (uccEvent.EventType)
            {
                case UccEventType.UccIQueueAgentsInQueueEvent:
                    {
                        var agentEvent = uccEvent as UccIQueueAgentsInQueueEvent;
                        var queueAgents = agentEvent?.QueueAgents;

                        if (queueAgents == null)
                        {
                            return;
                        }

                        // Only agents of this group are kept. An event containing none of them
                        // leaves the agent table untouched rather than clearing it.
                        var queueAgentList = queueAgents.Where(queueAgent => queueAgent.Queue != null)
                            .Where(queueAgent => queueAgent.Queue.Id.Equals(GroupId)).ToList();

                        if (queueAgentList.Any())
                        {
                            HandleAgentsInQueue(queueAgentList);
                        }

                        break;
                    }
                case UccEventType.UccIQueueCallsInQueueEvent:
                    {
                        var queueCallEvent = uccEvent as UccIQueueCallsInQueueEvent;
                        var queueCalls = queueCallEvent?.QueueCalls;

                        if (queueCalls == null)
                        {
                            return;
                        }

                        // Same filter for calls: queued calls of other groups are dropped, and an
                        // event with none of this group's calls changes nothing.
                        var queueCallList = queueCalls.Where(queueCall => queueCall.Queue != null)
                            .Where(queueCall => queueCall.Queue.Id.Equals(GroupId)).ToList();

                        if (queueCallList.Any())
                        {
                            HandleCallsInQueue(queueCallList);
                        }

                        break;
                    }
                // Single call updates are passed on without a group filter, because
                // HandleQueueCall compares the queue Id itself.
                case UccEventType.UccIQueueCallEvent:
                    {
                        var queueCall = uccEvent as UccIQueueCallEvent;

                        if (queueCall == null)
                        {
                            return;
                        }

                        HandleQueueCall(queueCall.QueueCall);

                        break;
                    }
                case UccEventType.UccIQueueAgentStateChangedEvent:
                    {
                        if (!(uccEvent is UccIQueueAgentStateChangedEvent agentEvent))
                        {
                            return;
                        }
                        HandleQueueAgentStateChanged(agentEvent.QueueAgent);

                        break;
                    }
                case UccEventType.UccIQueueAgentRemovedEvent:
                    {
                        if (!(uccEvent is UccIQueueAgentRemovedEvent agentEvent))
                        {
                            return;
                        }

                        HandleQueueAgentRemoved(agentEvent.QueueAgent);

                        break;
                    }
                case UccEventType.UccIQueueGroupChangedEvent:
                    {
                        if (!(uccEvent is UccIQueueGroupChangedEvent groupChangedEvent))
                        {
                            return;
                        }

                        HandleQueueGroupChanged(groupChangedEvent.GroupSettings);

                        break;
                    }
                case UccEventType.UccIQueueStatisticsEvent:
                    {
                        if (!(uccEvent is UccIQueueStatisticsEvent statistics))
                        {
                            return;
                        }

                        // Queues with a null Id are skipped before the comparison. First throws
                        // InvalidOperationException if the event lists no queue with this GroupId.
                        var queue = statistics.Queues
                            .Where(currentQueue => currentQueue.Id != null)
                            .First(currentQueue => currentQueue.Id.Equals(GroupId));

                        HandleQueueStatistics(queue);

                        break;
                    }
                case UccEventType.UccIQueueStatisticsChangedEvent:
                    {
                        if (!(uccEvent is UccIQueueStatisticsChangedEvent statisticsEvent))
                        {
                            return;
                        }

                        var id = statisticsEvent.Queue.Id;

                        if (!id.Equals(GroupId))
                        {
                            return;
                        }

                        HandleQueueStatistics(statisticsEvent.Queue);

                        break;
                    }
                // HandleQueueCallList checks the group and call direction of the new entry.
                case UccEventType.UccCdrListChangedEvent:
                    {
                        if (!(uccEvent is UccCdrListChangedEvent statisticsEvent))
                        {
                            return;
                        }

                        HandleQueueCallList(statisticsEvent.NewEntry);

                        break;
                    }
                // The key state is forwarded only to the agent widget that shows the same key.
                case UccEventType.UccFunctionKeyStateEvent:
                    {
                        if (!(uccEvent is UccFunctionKeyStateEvent lampEvent))
                        {
                            return;
                        }

                        HandleAgentFunctionKey(lampEvent.FunctionKey);
                        break;
                    }
            }
        }

        /// <summary>
        /// With no queue, this only requests queue data. Otherwise each counter is compared with
        /// its cached value and only the changed label is rewritten. Missed and unanswered calls
        /// share one panel, so a change in either refreshes it; for example, missed going from 3 to
        /// 4 with unanswered at 1 shows "4 / 1".
        /// </summary>
        private void HandleQueueStatistics(Queue queue = null)
        {
            if (queue == null)
            {
                _serverConnection.GetQueues();
            }
            else
            {
                if (queue.TotalCalls != _numberTotalCalls)
                {
                    _numberTotalCalls = queue.TotalCalls;
                    UpdateStatisticsPanel(QueueStatisticsPanelIndexes.TotalCalls);
                }

                if (queue.MissedCalls != _numberMissedCalls)
                {
                    _numberMissedCalls = queue.MissedCalls;
                    UpdateStatisticsPanel(QueueStatisticsPanelIndexes.MissedUnansweredCalls);
                }

                if (queue.UnansweredCalls != _numberUnansweredCalls)
                {
                    _numberUnansweredCalls = queue.UnansweredCalls;
                    UpdateStatisticsPanel(QueueStatisticsPanelIndexes.MissedUnansweredCalls);
                }

                if (queue.AverageWaitingTime != _averageWaitingTime)
                {
                    _averageWaitingTime = queue.AverageWaitingTime;
                    UpdateStatisticsPanel(QueueStatisticsPanelIndexes.AverageWaitingTime);
                }

                if (queue.CallersInQueue != _numberCallersInQueue)
                {
                    _numberCallersInQueue = queue.CallersInQueue;
                    UpdateStatisticsPanel(QueueStatisticsPanelIndexes.CallersInQueue);
                }

                if (queue.FreeAgents != _numberFreeAgents)
                {
                    _numberFreeAgents = queue.FreeAgents;
                    UpdateStatisticsPanel(QueueStatisticsPanelIndexes.FreeAgents);
                }
            }
        }

        /// <summary>
        /// With no list, this only requests agents. If the list holds exactly the agents already
        /// shown, nothing happens. Otherwise each logged-in agent not yet shown is added and its
        /// login state cached, and the table is rebuilt once at the end. Agents missing from the
        /// list are not removed here.
        /// </summary>
        private void HandleAgentsInQueue(List<QueueAgent> queueAgents = null)
        {
            if (queueAgents == null)
            {
                _serverConnection.GetQueueAgents();
            }
            else
            {
                if (CheckIfAgentsAreActive(queueAgents))
                {
                    return;
                }

                foreach (var queueAgent in queueAgents)
                {
                    if (CheckIfAgentIsActive(queueAgent.Id) || !queueAgent.LoggedIn)
                    {
                        continue;
                    }

                    AddAgent(queueAgent);
                    CacheQueueAgentInfo(queueAgent.Id, queueAgent.LoggedIn);
                }

                RefreshAgents();
            }
        }

        /// <summary>
        /// With no list, this only requests calls. Otherwise each call goes through
        /// HandleQueueCall, and the agents table is rebuilt once afterwards so call panels line up
        /// with the sorted rows.
        /// </summary>
        private void HandleCallsInQueue(List<QueueCall> queueCalls = null)
        {
            if (queueCalls == null)
            {
                _serverConnection.GetQueueCalls();
            }
            else
            {
                foreach (var queueCall in queueCalls)
                {
                    HandleQueueCall(queueCall);
                }

                RefreshAgents();
            }
        }

        /// <summary>
        /// A known call whose set of agents changed first loses its panels at the agents cached
        /// earlier, then caches the new set; an unknown call is added to both call lists. The state
        /// then decides the rest. Ringing shows the call at its agents. Connected also removes it
        /// from the waiting grid but keeps it tracked, so the timer shows talk time. Exited drops
        /// it completely and restores placeholders.
        /// </summary>
        private void HandleQueueCall(QueueCall queueCall)
        {
            if (queueCall.Queue.Id != GroupId)
            {
                return;
            }

            if (GetQueueCall(queueCall.Id))
            {
                    if (!IsAgentAllocationEqual(queueCall))
                    {
                        DissociateCalls(queueCall);
                        CacheQueueCallAgentIds(queueCall);
                    }
            }
            else
            {
                AddQueueCall(queueCall);
            }

            // States are compared as literal strings. Any other state only takes effect through
            // the list changes above.
            switch (queueCall.State)
            {
                case "ringing":
                    AssociateCall(queueCall);
                    break;
                case "connected":
                    AssociateCall(queueCall);
                    RemoveQueueCall(queueCall, true);
                    break;
                case "exited":
                    RemoveQueueCall(queueCall);
                    DissociateCalls(queueCall);
                    break;
            }
        }

        /// <summary>
        /// Changes are ignored while the user's own presence is Unavailable and for other groups.
        /// On logout the agent's call panel becomes a placeholder and the agent is removed; the
        /// table is rebuilt only if the agent had been cached as logged in. A newly logged-in agent
        /// not yet shown is added and the table rebuilt.
        /// </summary>
        private void HandleQueueAgentStateChanged(QueueAgent queueAgent)
        {
            if (_serverConnection.OwnPresenceState == UccXmppPresenceState.Unavailable)
            {
                return;
            }

            if (queueAgent.Queue.Id != GroupId)
            {
                return;
            }

            if (!queueAgent.LoggedIn)
            {
                DissociateCall(queueAgent.QueueCall, queueAgent);
                RemoveAgent(queueAgent);

                if (!queueAgent.CachedLoggedIn)
                {
                    return;
                }

                RefreshAgents();
            }
            else if (!CheckIfAgentIsActive(queueAgent.Id))
            {
                AddAgent(queueAgent);
                RefreshAgents();
            }

            // For an agent just removed on logout, First inside CacheQueueAgentInfo finds nothing
            // and its exception is swallowed, so no state is stored.
            CacheQueueAgentInfo(queueAgent.Id, queueAgent.LoggedIn);
        }

        /// <summary>
        /// Clearing Queue makes a repeated removal event for the same object stop at the first
        /// check. If the removed agent is the signed-in user, the whole view is cleared and this
        /// panel is closed through the main form.
        /// </summary>
        private void HandleQueueAgentRemoved(QueueAgent queueAgent)
        {
            if (queueAgent.Queue == null)
            {
                return;
            }

            if (queueAgent.Queue.Id != GroupId)
            {
                return;
            }

            _queueAgents.Remove(queueAgent);
            queueAgent.Queue = null;

            RefreshAgents();

            if (!queueAgent.UserMe)
            {
                return;
            }

            ClearDisplayedIQueue();
            _mainForm.ClosePanel(WidgetTypes.WidgetIQueue, GroupId, false);
        }

        private void HandleQueueGroupChanged(List<UccGroupSetting> groupSettings)
        {
            if (groupSettings.Any())
            {
                return;
            }

            SetCallLists();
        }

        /// <summary>
        /// Empties every list and the agents table, zeroes all six counters, and writes the zeros
        /// into the five statistics labels. The label writes do nothing while the statistics panels
        /// are not built.
        /// </summary>
        internal void ClearDisplayedIQueue()
        {
            _queueAgents.Clear();
            _queueCalls.Clear();
            _queueCallList.Clear();
            _answeredCallList.Clear();
            _unansweredCallList.Clear();

            _filterOptions = null;

            tableLayoutPanelAgents.Controls.Clear();

            _numberCallersInQueue = 0;
            _numberTotalCalls = 0;
            _numberMissedCalls = 0;
            _numberUnansweredCalls = 0;
            _averageWaitingTime = 0;
            _numberFreeAgents = 0;

            UpdateStatisticsPanel(QueueStatisticsPanelIndexes.CallersInQueue);
            UpdateStatisticsPanel(QueueStatisticsPanelIndexes.TotalCalls);
            UpdateStatisticsPanel(QueueStatisticsPanelIndexes.MissedUnansweredCalls);
            UpdateStatisticsPanel(QueueStatisticsPanelIndexes.AverageWaitingTime);
            UpdateStatisticsPanel(QueueStatisticsPanelIndexes.FreeAgents);
        }

        /// <summary>
        /// The code runs on the UI thread up to the await. GetCallList queries the server on a pool
        /// thread and resumes on the captured context, so the lists are replaced on the UI thread.
        /// An empty result keeps the previous answered and unanswered lists. Both tab lists become
        /// new instances, and SetCallListAsDataSource, run on tab changes, binds the current ones.
        /// </summary>
        internal async void SetCallLists()
        {
            SetCallListFilterOptions();
            _totalCallList.Clear();
            _totalCallList = await GetCallList();

            if (!_totalCallList.Any())
            {
                return;
            }

            _answeredCallList.Clear();
            _answeredCallList = GetFilteredCallList(QueueCallListTabs.Answered);

            _unansweredCallList.Clear();
            _unansweredCallList = GetFilteredCallList(QueueCallListTabs.Unanswered);
        }

        /// <summary>
        /// Each statistic gets a panel holding a 2×2 table: the key in row 0 and the value in row 1
        /// of column 0, with a separator in column 1 spanning both rows. Panels go into row 0 at
        /// increasing columns, and the AddColumns grow style adds columns as needed. The order of
        /// adding inner controls fixes the indexes GetStatisticsContent reads.
        /// </summary>
        private void GenerateStatisticsPanels()
        {
            tableLayoutPanelStatistics.Controls.Clear();
            _iQueueStatistics.Clear();
            _iQueueStatistics.Add(new KeyValuePair<string, string>(UccUtils.GetString("IQueueStatisticsCallsInQueue"), _numberCallersInQueue.ToString()));
            _iQueueStatistics.Add(new KeyValuePair<string, string>(UccUtils.GetString("IQueueStatisticsFreeAgents"), _numberFreeAgents.ToString()));
            _iQueueStatistics.Add(new KeyValuePair<string, string>(UccUtils.GetString("IQueueStatisticsMissedUnansweredCalls"), $"{_numberMissedCalls} / {_numberUnansweredCalls}"));
            _iQueueStatistics.Add(new KeyValuePair<string, string>(UccUtils.GetString("IQueueStatisticsAverageWaitingTime"), _averageWaitingTime.ToString()));
            _iQueueStatistics.Add(new KeyValuePair<string, string>(UccUtils.GetString("IQueueStatisticsCalls"), _numberTotalCalls.ToString()));

            var statisticsContent = UccSkinManager.GetFormat("IQueue", "StatisticsContent");

            var columnPosition = 0;
            foreach (var iQueueStatistic in _iQueueStatistics)
            {
                var key = iQueueStatistic.Key;
                var value = iQueueStatistic.Value;

                var statisticsPanel = new PanelControl
                {
                    AutoSize = true,
                    Height = UccSkinManager.UpScale(65),
                    BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder,
                    Margin = UccSkinManager.UpScalePadding(0, 3, 0, 0)
                };
                var statisticsTable = new TableLayoutPanel
                {
                    RowCount = 2,
                    ColumnCount = 2,
                    Dock = DockStyle.Fill,
                    AutoSize = true
                };

                var keyLabel = GetStatisticsLabel(key);
                // The value label uses a font built from the skin's family and size, and the
                // skin's text color.
                var valueLabel = GetStatisticsLabel(value, new Font(statisticsContent.Font, statisticsContent.FontSize), statisticsContent.ForeColor);

                statisticsTable.Controls.Add(keyLabel, 0, 0);
                statisticsTable.Controls.Add(valueLabel, 0, 1);

                AddSeparator(statisticsTable, statisticsPanel.Height, 1, 0, 2, UccSkinManager.UpScalePadding(10, 0, 5, 0));
                statisticsPanel.Controls.Add(statisticsTable);
                tableLayoutPanelStatistics.Controls.Add(statisticsPanel, columnPosition, 0);

                columnPosition++;
            }

            AddBottomSeparator();
        }

        /// <summary>
        /// Draws an etched vertical line from two 1-pixel labels side by side, the left in the
        /// header color and the right in the background color. The height is separatorHeight minus
        /// UpScale(10); for example, 65 with an UpScale(10) of 10 gives 55. The "Separator" tag
        /// lets RemoveSeparators find it.
        /// </summary>
        private static void AddSeparator(TableLayoutPanel tableLayoutPanel, int separatorHeight, int columnPosition, int rowPosition, int rowSpan, Padding newMargin)
        {
            var separatorPanel = new PanelControl
            {
                AutoSize = true,
                BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder,
                Margin = newMargin,
                Tag = "Separator"
            };

            var separatorWidth = UccSkinManager.UpScale(1);
            var separatorVOffset = UccSkinManager.UpScale(1);

            var topLine = new LabelControl
            {
                BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple,
                AutoSizeMode = LabelAutoSizeMode.None,
                Width = separatorWidth,
                Height = separatorHeight - UccSkinManager.UpScale(10),
                Location = new Point(0, separatorVOffset),
                Anchor = AnchorStyles.Top | AnchorStyles.Left
            };
            topLine.Appearance.BorderColor = UccSkinManager.GetColor(UccColors.UccFillColorHeaders);

            var bottomLine = new LabelControl
            {
                BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple,
                AutoSizeMode = LabelAutoSizeMode.None,
                Width = separatorWidth,
                Height = separatorHeight - UccSkinManager.UpScale(10),
                Location = new Point(separatorWidth, separatorVOffset),
                Anchor = AnchorStyles.Top | AnchorStyles.Left
            };
            bottomLine.Appearance.BorderColor = UccSkinManager.GetColor(UccColors.UccControlBackgroundColor);

            separatorPanel.Controls.Add(topLine);
            separatorPanel.Controls.Add(bottomLine);
            tableLayoutPanel.SetRowSpan(separatorPanel, rowSpan);
            tableLayoutPanel.Controls.Add(separatorPanel, columnPosition, rowPosition);
        }

        /// <summary>
        /// The horizontal counterpart, placed in row 1 of the statistics table and spanning as many
        /// columns as there are statistics. Its lines take the table's current width, so they are
        /// stored for later resizing.
        /// </summary>
        private void AddBottomSeparator()
        {
            var bottomSeparator = new PanelControl
            {
                AutoSize = true,
                Dock = DockStyle.Fill,
                Anchor = AnchorStyles.Top | AnchorStyles.Left,
                BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder,
                Tag = "Separator"
            };

            var separatorWidth = UccSkinManager.UpScale(1);
            var separatorVOffset = UccSkinManager.UpScale(1);

            var topLine = new LabelControl
            {
                BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple,
                AutoSizeMode = LabelAutoSizeMode.None,
                Width = tableLayoutPanelStatistics.Width,
                Height = separatorWidth,
                Location = new Point(separatorVOffset, 0),
                Anchor = AnchorStyles.Top | AnchorStyles.Left
            };
            topLine.Appearance.BorderColor = UccSkinManager.GetColor(UccColors.UccFillColorHeaders);

            var bottomLine = new LabelControl
            {
                BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple,
                AutoSizeMode = LabelAutoSizeMode.None,
                Width = tableLayoutPanelStatistics.Width,
                Height = separatorWidth,
                Location = new Point(separatorVOffset, separatorWidth),
                Anchor = AnchorStyles.Top | AnchorStyles.Left
            };
            bottomLine.Appearance.BorderColor = UccSkinManager.GetColor(UccColors.UccControlBackgroundColor);

            _bottomSeparators.Add(topLine);
            _bottomSeparators.Add(bottomLine);

            bottomSeparator.Controls.Add(topLine);
            bottomSeparator.Controls.Add(bottomLine);
            tableLayoutPanelStatistics.SetColumnSpan(bottomSeparator, _iQueueStatistics.Count);
            tableLayoutPanelStatistics.Controls.Add(bottomSeparator, 0, 1);
        }

        /// <summary>
        /// Called when the client size changes, so the bottom lines keep the width of the
        /// statistics table.
        /// </summary>
        private void AdjustBottomSeparator()
        {
            foreach (var _bottomSeparator in _bottomSeparators)
            {
                _bottomSeparator.Width = tableLayoutPanelStatistics.Width;
            }
        }

        /// <summary>
        /// Returns while no statistics panels exist, that is, before the first ApplySkin. The enum
        /// value selects the panel by index, and GetStatisticsContent then reaches its value label.
        /// </summary>
        private void UpdateStatisticsPanel(QueueStatisticsPanelIndexes panelIndex)
        {
            if (tableLayoutPanelStatistics.Controls.Count <= 0)
            {
                return;
            }

            var labelControl = GetStatisticsContent(tableLayoutPanelStatistics.Controls[(int)panelIndex]);

            // "0" is only written if the index matches none of the cases.
            var statisticsValue = "0";
            switch (panelIndex)
            {
                case QueueStatisticsPanelIndexes.FreeAgents:
                    statisticsValue = _numberFreeAgents.ToString();
                    break;
                case QueueStatisticsPanelIndexes.CallersInQueue:
                    statisticsValue = _numberCallersInQueue.ToString();
                    break;
                case QueueStatisticsPanelIndexes.TotalCalls:
                    statisticsValue = _numberTotalCalls.ToString();
                    break;
                case QueueStatisticsPanelIndexes.MissedUnansweredCalls:
                    statisticsValue = _numberMissedCalls + " / " + _numberUnansweredCalls;
                    break;
                case QueueStatisticsPanelIndexes.AverageWaitingTime:
                    statisticsValue = _averageWaitingTime.ToString();
                    break;
            }

            labelControl.Text = statisticsValue;
        }

        /// <summary>
        /// Key label: default font, centered, and filling its table cell.
        /// </summary>
        private static Label GetStatisticsLabel(string text)
        {
            return new Label
            {
                Text = text,
                AutoSize = true,
                TextAlign = ContentAlignment.MiddleCenter,
                Dock = DockStyle.Fill
            };
        }

        /// <summary>
        /// Value label: same layout as the key label, plus the given font and color and a scaled
        /// top and bottom margin.
        /// </summary>
        private static Label GetStatisticsLabel(string text, Font font, Color foreColor)
        {
            return new Label
            {
                Text = text,
                AutoSize = true,
                TextAlign = ContentAlignment.MiddleCenter,
                Dock = DockStyle.Fill,
                Font = font,
                ForeColor = foreColor,
                Margin = UccSkinManager.UpScalePadding(0, 5, 0, 3)
            };
        }

        private static Control GetStatisticsContent(Control statisticsPanel)
        {
            return statisticsPanel.Controls[IndexStatisticsTable].Controls[IndexStatisticsContent];
        }

        /// <summary>
        /// Finds the agent whose lamp widget shows the key with the same Id, forwards a fresh state
        /// event to that widget, and stops at the first match. BusyLampField is cast to the widget
        /// type that AddAgent stores.
        /// </summary>
        private void HandleAgentFunctionKey(UccFunctionKey newFunctionKey)
        {
            foreach (var queueAgent in _queueAgents)
            {
                var blf = (WidgetBusyLampField)queueAgent.BusyLampField;

                if (blf.FunctionKey.Id != newFunctionKey.Id)
                {
                    continue;
                }

                var functionKeyStateEvent = new UccFunctionKeyStateEvent(newFunctionKey);
                blf.OnUccEvent(functionKeyStateEvent);

                break;
            }
        }

        /// <summary>
        /// Looks up the agent's function keys by account id; an agent with no key is not added and
        /// so never shown. The first key drives the widget, and IsSelfBlf marks the user's own
        /// entry. The call link is set before the agent joins the list, so RefreshAgents can show
        /// the call panel.
        /// </summary>
        private void AddAgent(QueueAgent queueAgent)
        {
            var functionKeys = _serverConnection.SearchFunctionKeysByAccountId(queueAgent.Id, string.Empty, false).FunctionKeys;
            if (functionKeys.Count <= 0)
            {
                return;
            }

            var functionKey = functionKeys[0];
            var userIsMe = _mainForm.IsSelfBlf(functionKey);
            var blfWidget = new WidgetBusyLampField(functionKey, _serverConnection, _mainForm, _barManager, BlfVisualizationType.BlfRegularExpandOverlay)
            {
                Height = UccSkinManager.UpScale(36),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                Margin = UccSkinManager.UpScalePadding(3, 3, 3, 0),
            };

            queueAgent.UserMe = userIsMe;
            queueAgent.BusyLampField = blfWidget;
            AddAssociatedCallToAgent(queueAgent);
            _queueAgents.Add(queueAgent);
        }

        /// <summary>
        /// Links the agent to the first tracked call whose agent ids contain its Id, and returns at
        /// that match.
        /// </summary>
        private void AddAssociatedCallToAgent(QueueAgent queueAgent)
        {
            foreach (var queueCall in _queueCalls)
            {
                var idList = queueCall.QueueAgentIds;

                foreach (var id in idList)
                {
                    if (!queueAgent.Id.Equals(id))
                    {
                        continue;
                    }

                    queueAgent.QueueCall = queueCall;

                    return;
                }
            }
        }

        /// <summary>
        /// Removes by List equality. The table changes only when RefreshAgents runs.
        /// </summary>
        private void RemoveAgent(QueueAgent queueAgent)
        {
            _queueAgents.Remove(queueAgent);
        }

        private QueueAgent GetQueueAgent(string queueAgentId)
        {
            return _queueAgents.FirstOrDefault(queueAgent => queueAgent.Id.Equals(queueAgentId));
        }

        /// <summary>
        /// Full rebuild of the agents table. Every child that is not a lamp widget (call panels and
        /// placeholders) is disposed, while widgets are kept because the agents hold them. Agents
        /// are sorted by AgentName. Row i then gets agent i's widget in column 0, and in column 1
        /// either its call (through AssociateCall) or a placeholder. The table is resized last.
        /// </summary>
        private void RefreshAgents()
        {
            var controlsToReset = new List<Control>();
            foreach (var control in tableLayoutPanelAgents.Controls)
            {
                if (!(control is WidgetBusyLampField))
                {
                    controlsToReset.Add(control as Control);
                }
            }

            tableLayoutPanelAgents.Controls.Clear();

            foreach (var control in controlsToReset)
            {
                control.Dispose();
            }

            _queueAgents = _queueAgents.OrderBy(queueAgent => queueAgent.AgentName).ToList();

            for (var i = 0; i < _queueAgents.Count; i++)
            {
                var queueAgent = _queueAgents[i];
                tableLayoutPanelAgents.Controls.Add((WidgetBusyLampField)queueAgent.BusyLampField, AgentsColumn, i);

                if (queueAgent.QueueCall != null)
                {
                    AssociateCall(queueAgent.QueueCall);
                }
                else
                {
                    var callPanel = GenerateCallPanel(true);
                    tableLayoutPanelAgents.Controls.Add(callPanel, CallsColumn, i);
                }
            }

            AdjustTableLayoutPanelAgents();
        }

        /// <summary>
        /// Handles each agent listed on the call that is currently shown. The agent's row is its
        /// index in _queueAgents. An untagged control already in column 1, which is a call panel,
        /// is left alone and that agent is skipped; a placeholder is removed. A new panel with
        /// name, number and duration is then added and recorded in CallPanels so the timer can
        /// update it.
        /// </summary>
        private void AssociateCall(QueueCall queueCall)
        {
            var queueAgentIds = queueCall.QueueAgentIds;
            var callerName = queueCall.CallerName;
            var callNumber = queueCall.CallNumber;
            var span = DateTime.Now - queueCall.IncomingTime;

            if (queueCall.State == "connected" || queueCall.State == "exited")
            {
                span = DateTime.Now - queueCall.ConnectedTime;
            }

            // Durations run from IncomingTime, or from ConnectedTime once the call is connected or
            // exited. For example, 75 seconds shows "01:15" and 1 hour 2 minutes 5 seconds shows
            // "1:02:05".
            var callDuration = span.ToString(span.Hours == 0 ? "mm\\:ss" : "h\\:mm\\:ss");

            foreach (var queueAgentId in queueAgentIds)
            {
                var queueAgent = GetQueueAgent(queueAgentId);
                if (queueAgent == null)
                {
                    continue;
                }

                var i = _queueAgents.IndexOf(queueAgent);
                var control = tableLayoutPanelAgents.GetControlFromPosition(CallsColumn, i);

                if (control != null)
                {
                    if (control.Tag == null)
                    {
                        continue;
                    }

                    if (control.Tag.Equals("Placeholder"))
                    {
                        RemovePlaceholder(control);
                    }
                }

                var callPanel = GenerateCallPanel(false, callerName, callNumber, callDuration);
                queueCall.CallPanels.Add(callPanel);
                queueAgent.QueueCall = queueCall;

                _logger.Debug($"Associate QueueAgent: {queueAgent.Id}, pos: {i} with Call: {queueCall.Id} Call-State: {queueCall.State}");
                tableLayoutPanelAgents.Controls.Add(callPanel, CallsColumn, i);
            }
        }
        /// <summary>
        /// Uses the agent ids cached at the previous allocation to replace those agents' panels
        /// with placeholders. Without a cache, an exited call is found by scanning the agents
        /// instead. The duration timer stops once no calls are tracked.
        /// </summary>
        private void DissociateCalls(QueueCall queueCall)
        {
            if (queueCall == null)
            {
                return;
            }

            if (queueCall.CachedQueueAgentIds != null)
            {
                foreach (var id in queueCall.CachedQueueAgentIds)
                {
                    var queueAgent = GetQueueAgent(id);
                    if (queueAgent != null)
                    {
                        DissociateCall(queueCall, queueAgent);
                    }
                }
            }
            else
            {
                if (queueCall.State == "exited")
                {
                    CleanupCallPanels(queueCall);
                }
            }

            if (!_queueCalls.Any())
            {
                timerCallDuration.Stop();
            }
        }

        /// <summary>
        /// Matches agents by call Id, so any agent still linked to a call with that Id gets its
        /// placeholder back.
        /// </summary>
        private void CleanupCallPanels(QueueCall queueCall)
        {
            foreach (var queueAgent in _queueAgents)
            {
                if (queueAgent.QueueCall != null)
                {
                    if (queueAgent.QueueCall.Id.Equals(queueCall.Id))
                    {
                        DissociateCall(queueCall, queueAgent);
                    }
                }
            }
        }

        /// <summary>
        /// Unlinks the call, disposes whatever occupies column 1 of the agent's row, and puts a
        /// fresh placeholder there.
        /// </summary>
        private void DissociateCall(QueueCall queueCall, QueueAgent queueAgent)
        {
            if (queueCall == null)
            {
                return;
            }
            if (queueAgent == null)
            {
                return;
            }

            queueAgent.QueueCall = null;

            _logger.Debug($"Dissociate QueueAgent: {queueAgent.Id}, pos: {_queueAgents.IndexOf(queueAgent)} from Call: {queueCall.Id} Call-State: {queueCall.State}");

            var i = _queueAgents.IndexOf(queueAgent);
            var control = tableLayoutPanelAgents.GetControlFromPosition(CallsColumn, i);
            if (control != null)
            {
                tableLayoutPanelAgents.Controls.Remove(control);
                control.Dispose();
            }

            var newPlaceholder = GenerateCallPanel(true);
            tableLayoutPanelAgents.Controls.Add(newPlaceholder, CallsColumn, i);
        }

        /// <summary>
        /// Matches by Id, so a different QueueAgent object with the same Id counts as shown.
        /// </summary>
        private bool CheckIfAgentIsActive(string agentId)
        {
            return _queueAgents.Exists(queueAgent => queueAgent.Id.Equals(agentId));
        }

        /// <summary>
        /// Example: with [A, B] shown, an incoming [B, A] gives true and [A] gives false because
        /// the counts differ. Contains uses QueueAgent equality.
        /// </summary>
        private bool CheckIfAgentsAreActive(List<QueueAgent> queueAgents)
        {
            return queueAgents.All(_queueAgents.Contains) && queueAgents.Count == _queueAgents.Count;
        }

        /// <summary>
        /// A placeholder is an empty bordered Panel tagged "Placeholder". A call panel is an
        /// untagged PanelControl holding a 2×2 table with rows of half the height each and columns
        /// of 75 and 25 percent. The duration label always sits in column 1 of row 0, which the
        /// timer relies on.
        /// </summary>
        private Control GenerateCallPanel(bool isPlaceholder, string callerName = "", string callNumber = "", string callDuration = "")
        {
            Control callPanel;
            var height = UccSkinManager.UpScale(36);
            var anchors = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            var margins = UccSkinManager.UpScalePadding(5, 3, 3, 3);

            if (isPlaceholder)
            {
                callPanel = new Panel
                {
                    Height = height,
                    Anchor = anchors,
                    Tag = "Placeholder",
                    BorderStyle = BorderStyle.FixedSingle,
                    Margin = margins
                };
            }
            else
            {
                    callPanel = new PanelControl
                    {
                        Height = height,
                        Anchor = anchors,
                        Margin = margins
                    };

                    var callTable = new TableLayoutPanel
                    {
                        Height = height,
                        Anchor = anchors,
                        RowCount = 2,
                        ColumnCount = 2
                    };
                    callTable.RowStyles.Add(new RowStyle(SizeType.Absolute, height / 2f));
                    callTable.RowStyles.Add(new RowStyle(SizeType.Absolute, height / 2f));
                    callTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 75F));
                    callTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));

                    var callNumberControl = new LabelControl
                    {
                        Text = callNumber,
                        ToolTip = callNumber,
                        Dock = DockStyle.Fill,
                        Margin = UccSkinManager.UpScalePadding(5, 0, 0, 2)
                    };
                    var callDurationControl = new LabelControl
                    {
                        Text = callDuration,
                        Dock = DockStyle.Right,
                        Margin = UccSkinManager.UpScalePadding(0, 2, 5, 0)
                    };

                    // Without a caller name, the number takes the top row with a larger top
                    // margin. With a name, the name is on top and the number below.
                    if (callerName == string.Empty)
                    {
                        callNumberControl.Margin = UccSkinManager.UpScalePadding(5, 3, 0, 0);
                        callTable.Controls.Add(callNumberControl, 0, 0);
                        callTable.Controls.Add(callDurationControl, 1, 0);
                    }
                    else
                    {
                        var callerNameControl = new LabelControl
                        {
                            Text = callerName,
                            ToolTip = callerName,
                            Dock = DockStyle.Fill,
                            Margin = UccSkinManager.UpScalePadding(5, 2, 0, 2)
                        };

                        callTable.Controls.Add(callerNameControl, 0, 0);
                        callTable.Controls.Add(callNumberControl, 0, 1);
                        callTable.Controls.Add(callDurationControl, 1, 0);
                    }


                    callPanel.Controls.Add(callTable);
            }

            return callPanel;
        }

        private void RemovePlaceholder(Control placeholderPanel)
        {
            tableLayoutPanelAgents.Controls.Remove(placeholderPanel);
            placeholderPanel.Dispose();
        }

        /// <summary>
        /// The reference check prevents adding the same call twice. The first tracked call starts
        /// the duration timer. The call then joins both lists, and the waiting list is re-sorted.
        /// </summary>
        private void AddQueueCall(QueueCall queueCall)
        {
            if (CheckIfCallIsDisplayed(queueCall))
            {
                return;
            }

            if (!_queueCalls.Any())
            {
                timerCallDuration.Start();
            }

            _queueCalls.Add(queueCall);
            _queueCallList.Add(queueCall);

            SortQueueCallList();
        }

        private void SortQueueCallList()
        {
            // Sorts by Position ascending; for example, positions 3, 1, 2 become 1, 2, 3. The new
            // instance is bound only while the queue tab is visible; otherwise the tab handler
            // binds it when that tab is chosen.
            _queueCallList = new BindingList<QueueCall>(_queueCallList.OrderBy(queueCall => queueCall.Position).ToList());
            if (CheckIfSelectedTabIsIQueue())
            {
                SetQueueCallListAsDataSource();
            }
        }

        /// <summary>
        /// Accepts only inbound entries of this group. Each new entry goes to the front of the
        /// total list and of one tab list, keeping newest-first order. BindingList inserts notify a
        /// bound grid directly.
        /// </summary>
        private void HandleQueueCallList(UccCallListEntry newEntry)
        {
            if (newEntry == null)
            {
                return;
            }

            if (newEntry.GroupId != GroupId)
            {
                return;
            }

            if (newEntry.CallDirection != UccCdrCallDirection.CdrInbound)
            {
                return;
            }

            _totalCallList.Insert(0, newEntry);

            // Here every result other than Unanswered goes to the answered list.
            // GetFilteredCallList takes only UccCdrCallResult.CdrAnswered for that tab.
            if (newEntry.CallResult == UccCdrCallResult.CdrMissed)
            {
                _unansweredCallList.Insert(0, newEntry);
            }
            else
            {
                _answeredCallList.Insert(0, newEntry);
            }
        }

        private void SetQueueCallListAsDataSource()
        {
            gridControlCall.DataSource = _queueCallList;
        }

        /// <summary>
        /// This runs only for the call-list tabs, so any tab other than Unanswered shows the
        /// answered list.
        /// </summary>
        private void SetCallListAsDataSource()
        {
            var selectedCallList = xtraTabControlCall.SelectedTabPageIndex == (int)QueueCallListTabs.Unanswered
                ? _unansweredCallList
                : _answeredCallList;

            gridControlCall.DataSource = selectedCallList;
        }

        /// <summary>
        /// The Unanswered tab takes entries with CdrMissed; every other identifier takes
        /// CdrAnswered. Entries with any other result appear in neither list, and the order of
        /// _totalCallList is kept.
        /// </summary>
        private BindingList<UccCallListEntry> GetFilteredCallList(QueueCallListTabs listTabIdentifier)
        {
            var filteredCallList = new BindingList<UccCallListEntry>();

            if (listTabIdentifier == QueueCallListTabs.Unanswered)
            {
                foreach (var entry in _totalCallList)
                {
                    if (entry.CallResult == UccCdrCallResult.CdrMissed)
                    {
                        filteredCallList.Add(entry);
                    }
                }
            }
            else
            {
                foreach (var entry in _totalCallList)
                {
                    if (entry.CallResult == UccCdrCallResult.CdrAnswered)
                    {
                        filteredCallList.Add(entry);
                    }
                }
            }

            return filteredCallList;
        }

        /// <summary>
        /// Offers a place-call menu for a single call-list row with a phone number. Rows of another
        /// type, such as queued calls, get nothing. With more than one phone, a submenu lists each
        /// phone id and marks the soft phone; otherwise one item carries an empty phone id. The
        /// menu is not shown if it stays empty, for example when several rows are selected.
        /// </summary>
        private void DoShowPopupMenu(GridHitInfo hi)
        {
            if (!hi.InRowCell)
            {
                return;
            }

            if (hi.RowHandle < 0)
            {
                return;
            }

            var popupMenu = new PopUpMenuEx(_barManager, true);

            // right click on data row
            if (gridViewCallList.SelectedRowsCount <= 1)
            {
                if (!(gridControlCall.MainView.GetRow(hi.RowHandle) is UccCallListEntry uccCallListEntry))
                {
                    return;
                }

                if (!string.IsNullOrEmpty(uccCallListEntry.PhoneNumber))
                {
                    var phoneIds = _serverConnection.PhoneClient.GetPhoneIds();
                    var sipDeviceName = _serverConnection.PhoneClient.SipDeviceNameWithPrefix;
                    if (phoneIds.Count > 1)
                    {
                        var subMenuItemPlaceCall = new BarSubItem(_barManager, UccUtils.GetString("MenuCallListPlaceCall"));
                        popupMenu.AddItem(subMenuItemPlaceCall);
                        foreach (var phoneId in phoneIds)
                        {
                            var itemText = phoneId;
                            if (phoneId == sipDeviceName)
                                itemText = UccUtils.GetString("FriendlyNameSoftPhone") + " (" + phoneId + ")";
                            var menuItemMakeCall = new BarButtonItem(_barManager, itemText)
                            {
                                Tag = new PaceCallMenuItemData(hi.RowHandle, phoneId)
                            };
                            menuItemMakeCall.ItemClick += PlaceCall_ItemClick;
                            subMenuItemPlaceCall.AddItem(menuItemMakeCall);
                        }
                    }
                    else
                    {
                        var menuItemMakeCall = new BarButtonItem(_barManager, UccUtils.GetString("MenuCallListPlaceCall"))
                        {
                            Tag = new PaceCallMenuItemData(hi.RowHandle, "")
                        };
                        menuItemMakeCall.ItemClick += PlaceCall_ItemClick;
                        popupMenu.AddItem(menuItemMakeCall);
                    }
                }
            }

            if (popupMenu.ItemLinks.Count == 0)
            {
                return;
            }

            popupMenu.ShowPopup(_barManager, gridControlCall.PointToScreen(hi.HitPoint));
        }

        /// <summary>
        /// Ignores a negative handle or a row that is not a call-list entry. A request within one
        /// second of the previous one is also ignored; for example, a second click 0.8 seconds
        /// after the first places nothing. The timestamp moves only when a call is actually placed.
        /// </summary>
        private void PlaceCallToRowEntry(int rowHandle, string phoneId)
        {
            if (rowHandle < 0)
            {
                return;
            }

            if (!(gridControlCall.MainView.GetRow(rowHandle) is UccCallListEntry uccCallListEntry))
            {
                return;
            }

            if ((DateTime.Now - _lastTimestampPlaceCallToRowEntry).TotalSeconds <= 1)
            {
                return;
            }

            _lastTimestampPlaceCallToRowEntry = DateTime.Now;
            _logger.Info("Place call to: {0}", uccCallListEntry.PhoneNumber);
            _serverConnection.PlaceCallWithPhoneEx(uccCallListEntry.PhoneNumber, phoneId,
                UccPhoneNumberSource.IsFromUnknownSource, true);
        }

        /// <summary>
        /// callId is the cell value of the grab column, which is bound to the call's Id. int.Parse
        /// throws FormatException if GroupId is not integer text.
        /// </summary>
        private void GrabQueueCallFromRowEntry(string phone, object callId)
        {
            if (callId == null)
            {
                return;
            }

            _serverConnection.GrabQueueCall(int.Parse(GroupId), phone, (string)callId);
        }

        /// <summary>
        /// Runs only if a hovered cell is recorded. It clears the hover state and invalidates that
        /// cell so its icon repaints in the normal color, then clears the previous-cell fields as
        /// well.
        /// </summary>
        private void ResetMouseOver(object sender)
        {
            if (_currentColumn == null)
            {
                return;
            }

            if (_currentRowHandle == -1)
            {
                return;
            }

            _prevColumn = _currentColumn;
            _prevRowHandle = _currentRowHandle;
            _currentColumn = null;
            _currentRowHandle = -1;

            (sender as GridView)?.InvalidateRowCell(_prevRowHandle, _prevColumn);

            _prevColumn = null;
            _prevRowHandle = -1;
        }

        /// <summary>
        /// A reference check against the tracked calls, not a match by Id.
        /// </summary>
        private bool CheckIfCallIsDisplayed(QueueCall queueCall)
        {
            return _queueCalls.Contains(queueCall);
        }

        private bool CheckIfSelectedTabIsIQueue()
        {
            return xtraTabControlCall.SelectedTabPageIndex == (int)QueueCallListTabs.Queue;
        }

        /// <summary>
        /// Sets a fixed scaled height of 23 for both grids, replacing the 25 set in
        /// InitializeComponent.
        /// </summary>
        private void SetGridViewHeights()
        {
            gridViewCallList.RowHeight = UccSkinManager.UpScale(23);
            gridViewQueueCallList.RowHeight = UccSkinManager.UpScale(23);
        }

        /// <summary>
        /// Setting min, max and width to the same scaled 30 keeps both action columns from being
        /// resized.
        /// </summary>
        private void SetColumnWidths()
        {
            columnPlaceCall.MinWidth = columnPlaceCall.MaxWidth = columnPlaceCall.Width = UccSkinManager.UpScale(30);
            columnQueueGrabCall.MinWidth = columnQueueGrabCall.MaxWidth = columnQueueGrabCall.Width = UccSkinManager.UpScale(30);
        }

        /// <summary>
        /// Maps a view name to its action column. An unknown name gives 0, the first column.
        /// </summary>
        private static int GetColumnIndex(string viewName)
        {
            var columnIndex = 0;
            switch (viewName) 
            {
                case "gridViewQueueCallList":
                    columnIndex = ColumnIndexPickupCall;
                break;
                case "gridViewCallList":
                    columnIndex = ColumnIndexMakeCall;
                break;
            }

            return columnIndex;
        }

        /// <summary>
        /// After the view swap, the fixed widths and heights are applied again.
        /// </summary>
        private void SetMainView(GridView gridView)
        {
            gridControlCall.MainView = gridView;
            SetColumnWidths();
            SetGridViewHeights();
        }

        /// <summary>
        /// Unsubscribes itself and releases the window handle when the control is disposed.
        /// </summary>
        private void WidgetIQueue_Disposed(object sender, EventArgs e)
        {
            Disposed -= WidgetIQueue_Disposed;
            DestroyHandle();
        }

        /// <summary>
        /// SetCallLists starts the async load and returns at its await. ApplySkin then builds the
        /// statistics from the counters received so far, RefreshAgents lays out the agents, and the
        /// queue tab is selected and bound.
        /// </summary>
        private void WidgetIQueue_Load(object sender, EventArgs e)
        {
            SetCallLists();
            ApplySkin();
            RefreshAgents();
            xtraTabControlCall.SelectedTabPageIndex = (int)QueueCallListTabs.Queue;
            SetQueueCallListAsDataSource();
            SetColumnWidths();
            SetGridViewHeights();
        }

        /// <summary>
        /// Ignored unless the connection is logged in. The queue tab shows the queue view and the
        /// waiting list. The other tabs show the call-list view, rebuild the filter options, and
        /// bind the answered or unanswered list.
        /// </summary>
        private void XtraTabControlCall_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            if (_serverConnection.ServerConnectionState != UccServerConnectionState.ConnectionStateLoggedIn)
                return;

            if (CheckIfSelectedTabIsIQueue())
            {
                SetMainView(gridViewQueueCallList);
                SetQueueCallListAsDataSource();
            }
            else
            {
                SetMainView(gridViewCallList);
                SetCallListFilterOptions();
                SetCallListAsDataSource();
            }
        }

        /// <summary>
        /// Only the right button opens the context menu.
        /// </summary>
        private void GridControlCall_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            DoShowPopupMenu(gridViewCallList.CalcHitInfo(e.Location));
        }

        /// <summary>
        /// Both icon bitmaps are rendered on every cell paint. The hovered action cell uses the
        /// text-colored icon. An action cell draws the icon centered only when its value is
        /// non-empty, and never draws the text; for example, a 30-wide cell with a 16-wide icon
        /// puts it 7 pixels in. Other cells draw by default, and drawing exceptions are swallowed.
        /// </summary>
        private void GridViewCallList_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            var svgImage = UccSkinManager.RenderSvg("Common", "icon_call.svg", UccSkinManager.UpScaleSize(16, 16));
            var svgImageHover = UccSkinManager.RenderSvg("Common", "icon_call.svg", UccSkinManager.UpScaleSize(16, 16), UccColors.UccTextColor);
            try
            {
                var hover = false;
                if (e.Column == _currentColumn && e.RowHandle == _currentRowHandle)
                {
                    hover = true;
                    e.Handled = true;
                }

                var columnIndex = GetColumnIndex((sender as GridView)?.Name);
                if (e.Column.AbsoluteIndex == columnIndex)
                {
                    if (!string.IsNullOrEmpty(e.CellValue as string))
                    {
                        var p = new Point(
                            e.Bounds.X + ((e.Bounds.Width - svgImage.Width) / 2),
                            e.Bounds.Y + ((e.Bounds.Height - svgImage.Height) / 2));
                        e.Graphics.DrawImage(hover ? svgImageHover : svgImage, p);
                    }

                    e.Handled = true;
                }

                if (e.Handled)
                {
                    return;
                }

                e.DefaultDraw();
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Same drawing rules for the queue grid with the grab icon; the action cell's value is the
        /// call Id.
        /// </summary>
        private void GridViewQueueCallList_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            var svgImage = UccSkinManager.RenderSvg("IQueue", "icon_grab.svg", UccSkinManager.UpScaleSize(16, 16));
            var svgImageHover = UccSkinManager.RenderSvg("IQueue", "icon_grab.svg", UccSkinManager.UpScaleSize(16, 16), UccColors.UccTextColor);

            try
            {
                var hover = false;
                if (e.Column == _currentColumn && e.RowHandle == _currentRowHandle)
                {
                    hover = true;
                    e.Handled = true;
                }

                var columnIndex = GetColumnIndex((sender as GridView)?.Name);
                if (e.Column.AbsoluteIndex == columnIndex)
                {
                    if (!string.IsNullOrEmpty(e.CellValue as string))
                    {
                        var p = new Point(
                            e.Bounds.X + ((e.Bounds.Width - svgImage.Width) / 2),
                            e.Bounds.Y + ((e.Bounds.Height - svgImage.Height) / 2));
                        e.Graphics.DrawImage(hover ? svgImageHover : svgImage, p);
                    }

                    e.Handled = true;
                }

                if (e.Handled)
                {
                    return;
                }

                e.DefaultDraw();
            }
            catch (Exception)
            {
                // ignored
            }
        }

        private void GridViewCallList_MouseLeave(object sender, EventArgs e)
        {
            ResetMouseOver(sender);
        }

        /// <summary>
        /// Over an action cell, records it as current and invalidates it so the hover icon appears;
        /// over any other row cell, clears the current cell. The previous cell is invalidated so it
        /// loses its hover look. Outside row cells, the hover state is reset.
        /// </summary>
        private void GridViewCallList_MouseMove(object sender, MouseEventArgs e)
        {
            if (!(sender is GridView currentGridView))
            {
                return;
            }

            var hi = currentGridView.CalcHitInfo(e.Location);

            if (hi.HitTest == GridHitTest.RowCell)
            {
                var columnIndex = GetColumnIndex(((BaseView)currentGridView).Name);
                if (hi.Column.AbsoluteIndex == columnIndex)
                {
                    _currentColumn = hi.Column;
                    _currentRowHandle = hi.RowHandle;
                    currentGridView.InvalidateRowCell(hi.RowHandle, hi.Column);
                }
                else
                {
                    _currentColumn = null;
                    _currentRowHandle = -1;
                }

                if (_prevRowHandle != -1 && _prevColumn != null)
                {
                    currentGridView.InvalidateRowCell(_prevRowHandle, _prevColumn);
                }

                _prevColumn = _currentColumn;
                _prevRowHandle = _currentRowHandle;
            }
            else
            {
                ResetMouseOver(sender);
            }
        }

        /// <summary>
        /// A left click on the place-call column calls back the row's number with an empty phone
        /// id.
        /// </summary>
        private void GridViewCallList_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            if (!(sender is GridView))
            {
                return;
            }

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            if (e.Column.AbsoluteIndex == 3)
            {
                PlaceCallToRowEntry(e.RowHandle, "");
            }
        }

        /// <summary>
        /// A left click on the grab column passes the call Id from the cell and an empty phone.
        /// </summary>
        private void GridViewQueueCallList_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            if (!(sender is GridView))
            {
                return;
            }

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            if (e.Column.AbsoluteIndex == 4)
            {
                GrabQueueCallFromRowEntry(string.Empty, e.CellValue);
            }
        }

        /// <summary>
        /// The menu item's Tag carries the row handle and the phone id chosen when the menu was
        /// built.
        /// </summary>
        private void PlaceCall_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!(e.Item.Tag is PaceCallMenuItemData pcmid))
            {
                return;
            }
            PlaceCallToRowEntry(pcmid.RowHandle, pcmid.PhoneId);
        }

        /// <summary>
        /// The comparison ignores order; for example, [2, 1] equals [1, 2]. Duplicates count, so
        /// [1, 1] differs from [1].
        /// </summary>
        private static bool IsAgentAllocationEqual(QueueCall queueCall)
        {
            var agentIds = queueCall.QueueAgentIds;
            var cachedAgentIds = queueCall.CachedQueueAgentIds;

            if (agentIds.OrderBy(qai => qai)
                .SequenceEqual(cachedAgentIds.OrderBy(cqai => cqai)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Stores the current id list as the baseline that IsAgentAllocationEqual and
        /// DissociateCalls use next time.
        /// </summary>
        private static void CacheQueueCallAgentIds(QueueCall updatedQueueCall)
        {
            updatedQueueCall.CachedQueueAgentIds = updatedQueueCall.QueueAgentIds;
        }

        /// <summary>
        /// Sets CachedLoggedIn on the shown agent with this Id. When no such agent is shown, First
        /// throws and the catch ignores it, so nothing is stored.
        /// </summary>
        private void CacheQueueAgentInfo(string agentId, bool loggedIn)
        {
            try
            {
                _queueAgents.First(queueAgent => queueAgent.Id.Equals(agentId)).CachedLoggedIn = loggedIn;
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// True when a call with this Id is tracked.
        /// </summary>
        private bool GetQueueCall(string queueCallId)
        {
            return _queueCalls.Any(queueCall => queueCall.Id.Equals(queueCallId));
        }

        /// <summary>
        /// With fromList set, the call leaves only the waiting grid and stays tracked, as connected
        /// calls do. Otherwise it leaves both lists.
        /// </summary>
        private void RemoveQueueCall(QueueCall queueCall, bool fromList = false)
        {
            if (!fromList)
            {
                _queueCalls.Remove(queueCall);
            }

            _queueCallList.Remove(queueCall);
        }

        /// <summary>
        /// Requests inbound calls of this group with any result, newest first, from today's
        /// midnight up to tomorrow's midnight, starting at offset 0.
        /// </summary>
        private void SetCallListFilterOptions()
        {
            _filterOptions = new CallListFilterOptions
            {
                SortBy = UccCallListEntryProperties.CdrStartTime,
                OrderDirection = UccOrderDirection.OrderDescending,
                Direction = UccCdrCallDirection.CdrInbound,
                CallResult = UccCdrCallResult.CdrResultBoth,
                GroupFilter = GroupId,
                From = DateTime.Now.Date,
                Till = DateTime.Now.AddDays(1).Date,
                StartOffset = 0
            };
        }

        /// <summary>
        /// The blocking server query runs on a pool thread. ConfigureAwait(true) resumes on the
        /// captured context so callers can update bound lists.
        /// </summary>
        private async Task<List<UccCallListEntry>> GetCallList()
        {
            return await Task.Run(() => _serverConnection.GetCallList(_filterOptions.Till, _filterOptions.From, _filterOptions.Direction, _filterOptions.CallResult, _filterOptions.GroupFilter, _filterOptions.SortBy, _filterOptions.OrderDirection, _filterOptions.StartOffset, int.MaxValue)).ConfigureAwait(true);
        }

        /// <summary>
        /// The height is the widget count times _cellHeight; for example, 4 agents at 40 give 160.
        /// The row count follows the agent count: 7 agents with 5 rows appends 2 styles, and 3
        /// agents with 5 rows removes 2 styles from the front. Every style then receives
        /// _cellHeight.
        /// </summary>
        private void AdjustTableLayoutPanelAgents()
        {
            var agentsHeight = 0;
            foreach (var control in tableLayoutPanelAgents.Controls)
            {
                if (control is WidgetBusyLampField)
                {
                    agentsHeight += _cellHeight;
                }
            }

            tableLayoutPanelAgents.Height = agentsHeight;

            var newRowCount = _queueAgents.Count - tableLayoutPanelAgents.RowCount;
            if (newRowCount > 0)
            {
                tableLayoutPanelAgents.RowCount += newRowCount;
                for (var i = 0; i < newRowCount; i++)
                {
                    tableLayoutPanelAgents.RowStyles.Add(new RowStyle(SizeType.Absolute, 20));
                }
            }
            else
            {
                if (newRowCount < 0)
                {
                    tableLayoutPanelAgents.RowCount += newRowCount;
                    for (var i = newRowCount * -1; i > 0; i--)
                    {
                        tableLayoutPanelAgents.RowStyles.RemoveAt(i - 1);
                    }
                }
            }

            SetRowStyleHeight();
        }

        /// <summary>
        /// Only Height changes; each style keeps its SizeType.
        /// </summary>
        private void SetRowStyleHeight()
        {
            foreach (RowStyle rowStyle in tableLayoutPanelAgents.RowStyles)
            {
                rowStyle.Height = _cellHeight;
            }
        }

        /// <summary>
        /// Disposes every child tagged "Separator". The cast requires each Tag to be null or a
        /// string.
        /// </summary>
        public void RemoveSeparators(Control parentControl)
        {
            foreach (Control control in parentControl.Controls)
            {
                if ((string)control.Tag == "Separator")
                {
                    control.Dispose();
                }
            }
        }

        private void WidgetIQueue_ClientSizeChanged(object sender, EventArgs e)
        {
            AdjustBottomSeparator();
        }

        /// <summary>
        /// Every second, each tracked call's span is computed as in AssociateCall. The value is
        /// written to WaitTime, the grid field, and to the duration label in column 1 of row 0 of
        /// each recorded panel's table. Panels without a table are skipped.
        /// </summary>
        private void TimerCallDuration_Tick(object sender, EventArgs e)
        {
            if (_queueCalls == null)
            {
                return;
            }

            foreach (var queueCall in _queueCalls)
            {
                var span = DateTime.Now - queueCall.IncomingTime;

                if (queueCall.State == "connected" || queueCall.State == "exited")
                {
                    span = DateTime.Now - queueCall.ConnectedTime;
                }

                queueCall.WaitTime = span.ToString(span.Hours == 0 ? "mm\\:ss" : "h\\:mm\\:ss");

                var list = queueCall.CallPanels;
                if (list != null)
                {
                    foreach (var panel in list)
                    {
                        if (panel is PanelControl pc)
                        {
                            if (pc.Controls.Count > 0)
                            {
                                if (pc.Controls[0] is TableLayoutPanel)
                                {
                                    var tableLayoutPanel = (TableLayoutPanel)pc.Controls[0];
                                    tableLayoutPanel.GetControlFromPosition(1, 0).Text =
                                            span.ToString(span.Hours == 0 ? "mm\\:ss" : "h\\:mm\\:ss");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the component container, which owns the duration timer, before the base
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The outer table has three columns (380 for agents, 4 for the
        /// separator, the rest for calls) and three rows (65 for statistics, auto-sized titles,
        /// content). The statistics table spans all columns. The agents table starts with 5 rows
        /// and adds rows as needed. Tab pages follow QueueCallListTabs order, and one grid hosts
        /// both views, swapped through MainView. The action columns bind Id and PhoneNumber, and
        /// the timer ticks every 1000 ms.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            panelControlWidgetBackground = new PanelControl();
            tableLayoutPanelQueue = new TableLayoutPanel();
            xtraScrollableControlAgents = new XtraScrollableControl();
            tableLayoutPanelAgents = new TableLayoutPanel();
            xtraTabControlCall = new XtraTabControl();
            gridControlCall = new GridControl();
            gridViewQueueCallList = new GridView();
            columnQueueName = new GridColumn();
            columnQueueNumber = new GridColumn();
            columnQueueTime = new GridColumn();
            columnQueueWaitTime = new GridColumn();
            columnQueueGrabCall = new GridColumn();
            gridViewCallList = new GridView();
            columnName = new GridColumn();
            columnNumber = new GridColumn();
            columnDateTime = new GridColumn();
            columnPlaceCall = new GridColumn();
            tableLayoutPanelStatistics = new TableLayoutPanel();
            timerCallDuration = new Timer(components);
            ((ISupportInitialize)panelControlWidgetBackground).BeginInit();
            panelControlWidgetBackground.SuspendLayout();
            tableLayoutPanelQueue.SuspendLayout();
            xtraScrollableControlAgents.SuspendLayout();
            ((ISupportInitialize)xtraTabControlCall).BeginInit();
            xtraTabControlCall.SuspendLayout();
            ((ISupportInitialize)gridControlCall).BeginInit();
            ((ISupportInitialize)gridViewQueueCallList).BeginInit();
            ((ISupportInitialize)gridViewCallList).BeginInit();
            SuspendLayout();

            // panelControlWidgetBackground
            panelControlWidgetBackground.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControlWidgetBackground.Controls.Add(tableLayoutPanelQueue);
            panelControlWidgetBackground.Dock = DockStyle.Fill;
            panelControlWidgetBackground.Location = new Point(0, 0);
            panelControlWidgetBackground.Name = "panelControlWidgetBackground";
            panelControlWidgetBackground.Size = new Size(400, 400);
            panelControlWidgetBackground.TabIndex = 8;

            // tableLayoutPanelQueue
            tableLayoutPanelQueue.ColumnCount = 3;
            tableLayoutPanelQueue.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 380F));
            tableLayoutPanelQueue.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 4F));
            tableLayoutPanelQueue.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanelQueue.Controls.Add(xtraScrollableControlAgents, 0, 2);
            tableLayoutPanelQueue.Controls.Add(new LabelControl
            {
                Text = UccUtils.GetString("TitleIQueueAgentsPanel"),
                Margin = new Padding(5, 3, 3, 2)
            }, 0, 1);
            tableLayoutPanelQueue.Controls.Add(new LabelControl
            {
                Text = UccUtils.GetString("TitleIQueueCallsPanel"),
                Margin = new Padding(5, 3, 3, 2)
            }, 2, 1);
            tableLayoutPanelQueue.Controls.Add(xtraTabControlCall, 2, 2);
            tableLayoutPanelQueue.Controls.Add(tableLayoutPanelStatistics, 0, 0);
            tableLayoutPanelQueue.Dock = DockStyle.Fill;
            tableLayoutPanelQueue.Location = new Point(0, 0);
            tableLayoutPanelQueue.Name = "tableLayoutPanelQueue";
            tableLayoutPanelQueue.RowCount = 3;
            tableLayoutPanelQueue.RowStyles.Add(new RowStyle(SizeType.Absolute, 65F));
            tableLayoutPanelQueue.RowStyles.Add(new RowStyle());
            tableLayoutPanelQueue.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanelQueue.Size = new Size(400, 400);
            tableLayoutPanelQueue.TabIndex = 0;

            // xtraScrollableControlAgents
            xtraScrollableControlAgents.Controls.Add(tableLayoutPanelAgents);
            xtraScrollableControlAgents.Dock = DockStyle.Fill;
            xtraScrollableControlAgents.Location = new Point(0, 0);
            xtraScrollableControlAgents.Name = "xtraScrollableControlAgents";
            xtraScrollableControlAgents.AutoSize = true;
            xtraScrollableControlAgents.TabIndex = 0;

            // tableLayoutPanelAgents
            tableLayoutPanelAgents.ColumnCount = 2;
            tableLayoutPanelAgents.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanelAgents.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanelAgents.Location = new Point(3, 3);
            tableLayoutPanelAgents.Name = "tableLayoutPanelAgents";
            tableLayoutPanelAgents.RowCount = 5;
            tableLayoutPanelAgents.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanelAgents.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanelAgents.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanelAgents.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanelAgents.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanelAgents.Size = new Size(355, 100);
            tableLayoutPanelAgents.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
            tableLayoutPanelAgents.TabIndex = 0;

            // xtraTabControlCall
            xtraTabControlCall.Dock = DockStyle.Fill;
            xtraTabControlCall.Location = new Point(353, 53);
            xtraTabControlCall.Name = "xtraTabControlCall";
            xtraTabControlCall.Size = new Size(44, 52);
            xtraTabControlCall.TabIndex = 1;
            xtraTabControlCall.SelectedPageChanged += XtraTabControlCall_SelectedPageChanged;
            xtraTabControlCall.Controls.Add(gridControlCall);
            xtraTabControlCall.TabPages.Add(UccUtils.GetString("CdrDirectionIQueue"));
            xtraTabControlCall.TabPages.Add(UccUtils.GetString("CdrDirectionAnweredCalls"));
            xtraTabControlCall.TabPages.Add(UccUtils.GetString("CdrDirectionUnansweredCalls"));

            // gridControlCall
            gridControlCall.Dock = DockStyle.Fill;
            gridControlCall.Location = new Point(1, 28);
            gridControlCall.MainView = gridViewQueueCallList;
            gridControlCall.Name = "gridControlCall";
            gridControlCall.Size = new Size(42, 315);
            gridControlCall.TabIndex = 0;
            gridControlCall.ViewCollection.AddRange(new BaseView[] { gridViewQueueCallList, gridViewCallList });
            gridControlCall.MouseDown += GridControlCall_MouseDown;

            // gridViewQueueCallList
            gridViewQueueCallList.Columns.AddRange(new[] { columnQueueName, columnQueueNumber, columnQueueTime, columnQueueWaitTime, columnQueueGrabCall });
            gridViewQueueCallList.CustomDrawCell += GridViewQueueCallList_CustomDrawCell;
            gridViewQueueCallList.MouseLeave += GridViewCallList_MouseLeave;
            gridViewQueueCallList.MouseMove += GridViewCallList_MouseMove;
            gridViewQueueCallList.RowCellClick += GridViewQueueCallList_RowCellClick;
            gridViewQueueCallList.FocusRectStyle = DrawFocusRectStyle.RowFullFocus;
            gridViewQueueCallList.GridControl = gridControlCall;
            gridViewQueueCallList.Name = "gridViewQueueCallList";
            gridViewQueueCallList.OptionsBehavior.Editable = false;
            gridViewQueueCallList.OptionsBehavior.ReadOnly = true;
            gridViewQueueCallList.OptionsCustomization.AllowColumnMoving = false;
            gridViewQueueCallList.OptionsCustomization.AllowFilter = false;
            gridViewQueueCallList.OptionsCustomization.AllowGroup = false;
            gridViewQueueCallList.OptionsCustomization.AllowQuickHideColumns = false;
            gridViewQueueCallList.OptionsMenu.EnableColumnMenu = false;
            gridViewQueueCallList.OptionsMenu.EnableFooterMenu = false;
            gridViewQueueCallList.OptionsMenu.EnableGroupPanelMenu = false;
            gridViewQueueCallList.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
            gridViewQueueCallList.OptionsMenu.ShowAutoFilterRowItem = false;
            gridViewQueueCallList.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            gridViewQueueCallList.OptionsMenu.ShowGroupSortSummaryItems = false;
            gridViewQueueCallList.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridViewQueueCallList.OptionsSelection.MultiSelect = true;
            gridViewQueueCallList.OptionsView.EnableAppearanceEvenRow = true;
            gridViewQueueCallList.OptionsView.EnableAppearanceOddRow = true;
            gridViewQueueCallList.OptionsView.ShowGroupPanel = false;
            gridViewQueueCallList.OptionsView.ShowIndicator = false;
            gridViewQueueCallList.OptionsDetail.EnableMasterViewMode = false;
            gridViewQueueCallList.RowHeight = 25;

            // columnQueueName
            columnQueueName.Caption = UccUtils.GetString("ColumnCdrName");
            columnQueueName.FieldName = "CallerName";
            columnQueueName.Name = "columnQueueName";
            columnQueueName.Visible = true;
            columnQueueName.VisibleIndex = 0;
            columnQueueName.Width = 205;

            // columnQueueNumber
            columnQueueNumber.Caption = UccUtils.GetString("ColumnCdrPhoneNumber");
            columnQueueNumber.FieldName = "CallNumber";
            columnQueueNumber.Name = "columnQueueNumber";
            columnQueueNumber.Visible = true;
            columnQueueNumber.VisibleIndex = 1;
            columnQueueNumber.Width = 205;

            // columnQueueTime
            columnQueueTime.AppearanceCell.Options.UseTextOptions = true;
            columnQueueTime.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            columnQueueTime.Caption = UccUtils.GetString("ColumnCdrTime");
            columnQueueTime.DisplayFormat.FormatString = "g";
            columnQueueTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            columnQueueTime.FieldName = "IncomingTimeShort";
            columnQueueTime.Name = "columnQueueTime";
            columnQueueTime.Visible = true;
            columnQueueTime.VisibleIndex = 2;
            columnQueueTime.Width = 115;

            // columnQueueWaitTime
            columnQueueWaitTime.AppearanceCell.Options.UseTextOptions = true;
            columnQueueWaitTime.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            columnQueueWaitTime.Caption = UccUtils.GetString("ColumnCdrWaitTime");
            columnQueueWaitTime.FieldName = "WaitTime";
            columnQueueWaitTime.Name = "columnQueueWaitTime";
            columnQueueWaitTime.Visible = true;
            columnQueueWaitTime.VisibleIndex = 3;
            columnQueueWaitTime.Width = 115;

            // columnQueueGrabCall
            columnQueueGrabCall.Caption = " ";
            columnQueueGrabCall.FieldName = "Id";
            columnQueueGrabCall.Name = "columnQueueGrabCall";
            columnQueueGrabCall.OptionsColumn.ShowCaption = false;
            columnQueueGrabCall.Visible = true;
            columnQueueGrabCall.VisibleIndex = 4;
            columnQueueGrabCall.Width = 30;

            // gridViewCallList
            gridViewCallList.Columns.AddRange(new[] { columnName, columnNumber, columnDateTime, columnPlaceCall });
            gridViewCallList.CustomDrawCell += GridViewCallList_CustomDrawCell;
            gridViewCallList.MouseLeave += GridViewCallList_MouseLeave;
            gridViewCallList.MouseMove += GridViewCallList_MouseMove;
            gridViewCallList.RowCellClick += GridViewCallList_RowCellClick;
            gridViewCallList.FocusRectStyle = DrawFocusRectStyle.RowFullFocus;
            gridViewCallList.GridControl = gridControlCall;
            gridViewCallList.Name = "gridViewCallList";
            gridViewCallList.OptionsBehavior.Editable = false;
            gridViewCallList.OptionsBehavior.ReadOnly = true;
            gridViewCallList.OptionsCustomization.AllowColumnMoving = false;
            gridViewCallList.OptionsCustomization.AllowFilter = false;
            gridViewCallList.OptionsCustomization.AllowGroup = false;
            gridViewCallList.OptionsCustomization.AllowQuickHideColumns = false;
            gridViewCallList.OptionsMenu.EnableColumnMenu = false;
            gridViewCallList.OptionsMenu.EnableFooterMenu = false;
            gridViewCallList.OptionsMenu.EnableGroupPanelMenu = false;
            gridViewCallList.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
            gridViewCallList.OptionsMenu.ShowAutoFilterRowItem = false;
            gridViewCallList.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            gridViewCallList.OptionsMenu.ShowGroupSortSummaryItems = false;
            gridViewCallList.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridViewCallList.OptionsSelection.MultiSelect = true;
            gridViewCallList.OptionsView.EnableAppearanceEvenRow = true;
            gridViewCallList.OptionsView.EnableAppearanceOddRow = true;
            gridViewCallList.OptionsView.ShowGroupPanel = false;
            gridViewCallList.OptionsView.ShowIndicator = false;
            gridViewCallList.RowHeight = 25;

            // columnName
            columnName.Caption = UccUtils.GetString("ColumnCdrName");
            columnName.FieldName = "Name";
            columnName.Name = "columnName";
            columnName.Visible = true;
            columnName.VisibleIndex = 0;
            columnName.Width = 215;

            // columnNumber
            columnNumber.Caption = UccUtils.GetString("ColumnCdrPhoneNumber");
            columnNumber.FieldName = "CallerNumber";
            columnNumber.Name = "columnNumber";
            columnNumber.Visible = true;
            columnNumber.VisibleIndex = 1;
            columnNumber.Width = 215;

            // columnDateTime
            columnDateTime.AppearanceCell.Options.UseTextOptions = true;
            columnDateTime.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            columnDateTime.Caption = UccUtils.GetString("ColumnCdrTimestamp");
            columnDateTime.DisplayFormat.FormatString = "g";
            columnDateTime.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            columnDateTime.FieldName = "Timestamp";
            columnDateTime.Name = "columnDateTime";
            columnDateTime.Visible = true;
            columnDateTime.VisibleIndex = 2;
            columnDateTime.Width = 180;

            // columnPlaceCall
            columnPlaceCall.Caption = " ";
            columnPlaceCall.FieldName = "PhoneNumber";
            columnPlaceCall.Name = "columnPlaceCall";
            columnPlaceCall.OptionsColumn.ShowCaption = false;
            columnPlaceCall.Visible = true;
            columnPlaceCall.VisibleIndex = 3;
            columnPlaceCall.Width = 30;

            // tableLayoutPanelStatistics
            tableLayoutPanelQueue.SetColumnSpan(tableLayoutPanelStatistics, 3);
            tableLayoutPanelStatistics.Dock = DockStyle.Fill;
            tableLayoutPanelStatistics.Location = new Point(3, 3);
            tableLayoutPanelStatistics.Name = "tableLayoutPanelStatistics";
            tableLayoutPanelStatistics.Size = new Size(394, 44);
            tableLayoutPanelStatistics.TabIndex = 2;
            tableLayoutPanelStatistics.ColumnCount = 1;
            tableLayoutPanelStatistics.RowCount = 2;
            tableLayoutPanelStatistics.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanelStatistics.RowStyles.Add(new RowStyle());
            tableLayoutPanelStatistics.RowStyles.Add(new RowStyle());
            tableLayoutPanelStatistics.GrowStyle = TableLayoutPanelGrowStyle.AddColumns;

            // timerCallDuration
            timerCallDuration.Interval = 1000;
            timerCallDuration.Tick += TimerCallDuration_Tick;

            // WidgetIQueue
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panelControlWidgetBackground);
            Name = "WidgetIQueue";
            Size = new Size(400, 400);
            Load += WidgetIQueue_Load;
            ClientSizeChanged += WidgetIQueue_ClientSizeChanged;
            ((ISupportInitialize)panelControlWidgetBackground).EndInit();
            panelControlWidgetBackground.ResumeLayout(false);
            tableLayoutPanelQueue.ResumeLayout(false);
            xtraScrollableControlAgents.ResumeLayout(false);
            ((ISupportInitialize)xtraTabControlCall).EndInit();
            xtraTabControlCall.ResumeLayout(false);
            ((ISupportInitialize)gridControlCall).EndInit();
            ((ISupportInitialize)gridViewQueueCallList).EndInit();
            ((ISupportInitialize)gridViewCallList).EndInit();
            ResumeLayout(false);
        }
    }
}
