using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NLog;
using NLog.Config;
using NLog.Targets;
using org.jivesoftware.smack.packet;
using Tests.UcServer;
using UcClient;
using UccAPI;
using Xunit;

namespace Tests.UccAPI
{
    // Presence and chat between two users, each through 006's UccServerConnection with its chat client,
    // logged in at the UC server stand-in on the prosody of .ci/run (rosters from its groups file).
    [Collection("UCI server account")]
    public class ChatTests : IClassFixture<UcServerTests.Server>
    {
        /// <summary>
        /// Takes the fixture only so the server is running for these tests; nothing is stored.
        /// </summary>
        public ChatTests(UcServerTests.Server server) { }

        private static UccServerConnection Login(string loginId, BlockingCollection<UccChatMessage> received, bool history = false)
        {
            var connection = new UccServerConnection(2, 0, false, 1, "en", "en", true, "UccApiTest", false, false, false, false, "");
            // Only the chat history test turns history on.
            connection.ChatClient.ChatHistoryEnabled = history;
            connection.EventQueue.AddEventHandler(e =>
            {
                // Outbound messages are dropped, so a sender never finds its own message in the
                // collection, even when users share one.
                if (e is UccChatMessageEvent message && !message.ChatMessage.Outbound)
                    received.Add(message.ChatMessage);
            });
            connection.Login(new UccConnectionSettings
            {
                NetworkHost = "127.0.0.1",
                UciPort = 5222,
                LoginId = loginId,
                SecurePassword = PasswordEncryption.StringToSecureString("test"),
                UseSoftPhone = false,
                UseChatClient = true
            }, UccXmppPresenceState.Available, 0, string.Empty);
            // Tests send straight away, so Login returns only once the chat client is logged in
            // and fails naming the user otherwise.
            Until(() => connection.ChatClient.IsLoggedIn, loginId + " did not log in to chat");
            return connection;
        }

        private static void Until(Func<bool> condition, string message)
        {
            for (int i = 0; i < 150 && !condition(); i++)
                Thread.Sleep(200);
            // Checked once more after the loop, so the final state decides even if it changed
            // during the last sleep.
            Assert.True(condition(), message);
        }

        [Fact]
        public void PresenceReachesTheOtherUser()
        {
            // Nothing reads this collection; Login needs one.
            var received = new BlockingCollection<UccChatMessage>();
            using (UccServerConnection test = Login("test", received), test2 = Login("test2", received))
            {
                test.SetOwnPresence(UccXmppPresenceState.Away, 0, "at lunch");
                // The null check covers the time before any presence of test has arrived; the
                // unique message text shows that this change has arrived.
                Until(() => test2.ChatClient.RosterManager.GetHighestRosterPresence("test@127.0.0.1")?.Message == "at lunch", "test2 does not see test's presence");
                Assert.Equal(UccXmppPresenceState.Away, test2.ChatClient.RosterManager.GetHighestRosterPresence("test@127.0.0.1").State);
            }
        }

        [Fact]
        public void ChatMessageAndAnswerReachBothUsers()
        {
            // Separate collections show which user each message reached.
            BlockingCollection<UccChatMessage> toTest = new BlockingCollection<UccChatMessage>(), toTest2 = new BlockingCollection<UccChatMessage>();
            using (UccServerConnection test = Login("test", toTest), test2 = Login("test2", toTest2))
            {
                var session = test.CreateChatSession("test2@127.0.0.1", false);
                // The test takes a non-empty result from SendMessage as a sent message.
                Assert.NotEqual("", test.SendMessage(session, "Hello test2", false));
                Assert.True(toTest2.TryTake(out var question, TimeSpan.FromSeconds(20)), "test2 got no message");
                Assert.Equal("Hello test2", question.MessageText);
                // The sender's bare JID is reused below to open the answering session.
                Assert.Equal("test@127.0.0.1", question.JabberIdPeer);
                Assert.NotEqual("", test2.SendMessage(test2.CreateChatSession(question.JabberIdPeer, false), "Hello test", false));
                Assert.True(toTest.TryTake(out var answer, TimeSpan.FromSeconds(20)), "test got no answer");
                Assert.Equal("Hello test", answer.MessageText);
            }
        }

        // A contact whose roster item has no nickname is in the roster as any other.
        [Fact]
        public void ARosterContactWithoutANicknameIsKnown()
        {
            var received = new BlockingCollection<UccChatMessage>();
            using (UccServerConnection test = Login("test", received))
            {
                // Smack's createEntry takes the contact, a nickname and groups; both of the last
                // two are null here.
                test.ChatClient.OpenFireConnection.getRoster().createEntry("test4@127.0.0.1", null, null);
                Until(() => test.ChatClient.RosterManager.IsKnownJabberId("test4@127.0.0.1"), "the contact without a nickname is not in the roster");
            }
        }

        // Remote control input is taken from the peer that test allowed, not from another contact: of
        // a mouse move from test3 and one from test2, only test2's reaches the input (which, without
        // user32 here, logs that it is not available).
        [Fact]
        public void RemoteControlInputIsTakenOnlyFromTheAllowedPeer()
        {
            var received = new BlockingCollection<UccChatMessage>();
            var input = new MemoryTarget { Layout = "${message}" };
            // Collects only the message text of entries from UccRemoteControlAdapter at Warn or
            // above.
            var rule = new LoggingRule("UccAPI.UccRemoteControlAdapter", LogLevel.Warn, input);
            using (UccServerConnection test = Login("test", received), test2 = Login("test2", received), test3 = Login("test3", received))
            {
                LogManager.Configuration.LoggingRules.Add(rule);
                // Loggers that already exist pick up the new rule only after this call.
                LogManager.ReconfigExistingLoggers();
                try
                {
                    test.RemoteControlAdapter.AllowRemoteControlByPeer("test2@127.0.0.1", null);
                    // The disallowed peer sends first, so a missing check would produce its entry
                    // as well.
                    foreach (var sender in new[] { test3, test2 })
                    {
                        var mouseMove = new CyterenRemotecontrolExtension();
                        mouseMove.SetMouseMovedEvent(10, 10);
                        // Addressed to test's full JID, resource included.
                        var message = new Message(test.ChatClient.OwnFullJabberId);
                        message.addExtension(mouseMove);
                        sender.ChatClient.OpenFireConnection.sendPacket(message);
                    }
                    Until(() => input.Logs.Count > 0, "the allowed peer's input did not arrive");
                    // The extra second gives a wrongly accepted second input time to be logged
                    // before exactly one entry is asserted.
                    Thread.Sleep(1000);
                    Assert.Single(input.Logs);
                }
                finally
                {
                    // Removed even on failure, so other tests' logging is unaffected.
                    LogManager.Configuration.LoggingRules.Remove(rule);
                    LogManager.ReconfigExistingLoggers();
                }
            }
        }

        // The client's own chat history lists a conversation again at the next login, under the history
        // panel's "all buddies" filter (buddy key -1).
        [Fact]
        public void ChatHistoryListsThePastConversationAtTheNextLogin()
        {
            // A unique text keeps history from earlier runs from matching.
            var text = "History " + Guid.NewGuid();
            var received = new BlockingCollection<UccChatMessage>();
            using (UccServerConnection test = Login("test", received, true), test2 = Login("test2", received))
            {
                Assert.NotEqual("", test.SendMessage(test.CreateChatSession("test2@127.0.0.1", false), text, false));
                // Waits until test2 is a history buddy whose sessions, filtered by the text,
                // number exactly one.
                Until(() => test.GetChatHistoryBuddies().Any(b => b.JabberId == "test2@127.0.0.1"
                    && test.GetChatHistorySessionsForBuddy(b.BuddyKey, DateTime.MinValue, DateTime.MaxValue, text).Count == 1), "the message is not in the history");
            }
            // A new login after the first connection is disposed shows that the history outlives
            // the session.
            using (UccServerConnection test = Login("test", received, true))
            {
                var sessions = test.GetChatHistorySessionsForBuddy(-1, DateTime.MinValue, DateTime.MaxValue, text);
                Assert.Single(sessions);
                // The message must be in the session and marked as sent by test.
                Assert.Contains(test.GetChatHistoryMessagesForSession(sessions[0].SessionKey), m => m.MessageText == text && m.Outbound);
            }
        }

        // 003's auto presence: locking the computer sets an available user Away and unlocking restores
        // Available; an offline user stays offline.
        [Fact]
        public void LockingTheComputerSetsAnAvailableUserAwayButNotAnOfflineOne()
        {
            var received = new BlockingCollection<UccChatMessage>();
            // Saved so the setting is restored after the test changes it.
            bool awayOnLock = global::UcClient.Properties.Settings.Default.AutoPresenceAwayOnLock;
            using (UccServerConnection test = Login("test", received))
            using (var controller = new AutoPresenceController(test, new NeonController(test, null)))
            {
                var changes = new List<Tuple<bool, UccXmppPresenceState>>();
                controller.AutoStatusChanged += (isAuto, state, message, reason) => changes.Add(Tuple.Create(isAuto, state));
                global::UcClient.Properties.Settings.Default.AutoPresenceAwayOnLock = true;
                try
                {
                    // Lock then unlock while available gives (true, Away), then (false,
                    // Available).
                    controller.OnComputerLocked(true);
                    controller.OnComputerLocked(false);
                    test.SetOwnPresence(UccXmppPresenceState.Unavailable, 0, string.Empty);
                    // Locking again while offline must add no change.
                    controller.OnComputerLocked(true);
                }
                finally
                {
                    global::UcClient.Properties.Settings.Default.AutoPresenceAwayOnLock = awayOnLock;
                }
                // Exactly the two changes from the first lock and unlock, in that order.
                Assert.Equal(new[] { Tuple.Create(true, UccXmppPresenceState.Away), Tuple.Create(false, UccXmppPresenceState.Available) }, changes);
            }
        }
    }
}
