/*
 * Tests of the RPC layer, each building its own objects. Outgoing request names are built from a
 * prefix, an interface and a method. ValueTranslator renames a bean property by protocol version
 * and reads it back. UcpTransportFactory is chosen from a properties map. Calls run through the
 * in-process direct transport and the XMPP transport against a Calculator registered under
 * ICalculator. XML-RPC request and fault packets are written as query XML and parsed back through
 * XmlRpcPacketProvider. Servers started in a test are shut down in finally blocks, so they stop
 * even when an assertion fails.
 */
using de.cyteren.com.rpc.annotation;
using de.cyteren.com.rpc.client;
using de.cyteren.com.rpc.common.valuetranslation;
using de.cyteren.com.rpc.direct;
using de.cyteren.com.rpc.server;
using de.cyteren.com.rpc.xmlrpc;
using de.cyteren.com.rpc.xmlrpc.smack;
using de.cyteren.com.xmpp.smack;
using de.cyteren.integration.uci.java.v22.messages.requests;
using de.cyteren.integration.uci.java.v22.types;
using de.cyteren.integration.uci.v30.client;
using de.cyteren.integration.uci.v30.client.transport;
using de.cyteren.integration.uci.v30.client.transport.direct;
using ikvm.@internal;
using Xunit;

namespace Tests.De
{
    /// <summary>
    /// The server registers Calculator under this interface's class object and each client builds
    /// its proxy from the same class object, so both ends agree on the calls.
    /// </summary>
    [RpcInterface("test.calculator")]
    public interface ICalculator
    {
        int add(int a, int b);

        /// <summary>
        /// Returns the quotient as text; the tests use it only to see a server-side exception reach
        /// the caller.
        /// </summary>
        string divide(int a, int b);
    }

    public class Calculator : java.lang.Object, ICalculator
    {
        public int add(int a, int b) => a + b;

        /// <summary>
        /// Integer division truncates, so divide(7, 2) gives "3"; a zero divisor throws instead,
        /// and the direct transport test expects this type and message back at the proxy.
        /// </summary>
        public string divide(int a, int b) => b == 0 ? throw new java.lang.IllegalArgumentException("division by zero") : (a / b).ToString();
    }

    public class RpcTests
    {
        [Fact]
        public void RequestIsNamedAfterPrefixInterfaceAndMethodAndValuesTranslateByProtocolVersion()
        {
            java.lang.Class groupRequests = ClassLiteral<UciGroupRequests>.Value;
            java.lang.reflect.Method method = groupRequests.getMethod("setGroupSetting", ClassLiteral<GroupSetting>.Value);
            // new object[1] is one null argument for the single GroupSetting parameter; only the
            // resulting method name is checked.
            OutgoingRequest request = OutgoingRequest.createRequestWithPrefix("uci", groupRequests, method, new object[1], new DirectTransportToken("server"), null);
            // The expected name joins the prefix "uci", a middle part taken from UciGroupRequests,
            // and the method name with dots.
            Assert.Equal("uci.ucp.v22.requests.group.setGroupSetting", request.getRpcMethodName());

            // RedirectSetting.enabled is exchanged as isEnabled up to version 21 and as enabled from 22 on.
            var setting = new RedirectSetting();
            setting.setEnabled(true);
            // The bean comes back as a java.util.Map of property names to values, so the key
            // spelling for each version can be inspected directly.
            var old = (java.util.Map)new ValueTranslator(21).javaValueToRpcValue(setting, ClassLiteral<RedirectSetting>.Value);
            var current = (java.util.Map)new ValueTranslator(22).javaValueToRpcValue(setting, ClassLiteral<RedirectSetting>.Value);
            Assert.True(old.containsKey("isEnabled") && !old.containsKey("enabled"));
            Assert.True(current.containsKey("enabled") && !current.containsKey("isEnabled"));
            // Translating the version-22 map back must read the "enabled" key and restore true.
            var back = (RedirectSetting)new ValueTranslator(22).rpcValueToJavaValue(current, ClassLiteral<RedirectSetting>.Value);
            Assert.True(back.isEnabled());
        }

        [Fact]
        public void TransportFactoryIsConfiguredFromPropertiesAndRejectsMissingApplicationName()
        {
            var properties = new java.util.HashMap();
            // The "$" is Java's separator for a nested class, so this names the Configurator
            // inside DirectUcpTransportFactory.
            properties.put("ucpTransportFactory.configuratorClass", "de.cyteren.integration.uci.v30.client.transport.direct.DirectUcpTransportFactory$Configurator");
            properties.put("directUcpTransportFactory.applicationName", "UccApi");
            Assert.IsType<DirectUcpTransportFactory>(UcpTransportFactory.createFromPropertiesMap(properties));

            properties.remove("directUcpTransportFactory.applicationName");
            // Without the application name, creation fails with this exception instead of
            // returning a factory.
            Assert.Throws<UciProxyConfigurationFailedException>(() => UcpTransportFactory.createFromPropertiesMap(properties));
        }

        [Fact]
        public void DirectTransportCarriesCallsAndTheServersExceptionsInsideTheProcess()
        {
            var registry = new RpcObjectRegistry();
            registry.registerRpcObject(new Calculator(), ClassLiteral<ICalculator>.Value);
            DirectRpcServer server = DirectRpcServer.createWithServerName("calculator-server");
            // The registry is set before startup so the server can answer from the first call.
            server.setRegistry(registry);
            server.startup();
            try
            {
                // The client reaches the server only through the shared name "calculator-server";
                // no network is involved.
                var calculator = (ICalculator)DirectRpcClient.createWithDefaultServer("calculator-server").createRpcProxy(ClassLiteral<ICalculator>.Value);
                Assert.Equal(5, calculator.add(2, 3));
                // The Java exception crosses the transport with its type and message intact.
                var e = Assert.Throws<java.lang.IllegalArgumentException>(() => calculator.divide(1, 0));
                Assert.Equal("division by zero", e.getMessage());
            }
            finally
            {
                server.shutdown();
            }
        }

        [Fact]
        public void XmppServerStartedAgainAnswersASenderItAnsweredBefore()
        {
            // Over the prosody stand-in that .ci/run starts (127.0.0.1:5222, account cyteren.xmpp.uci:uciserver).
            XmppXmlRpcServer server = XmppXmlRpcServer.createWithNewConnection("cyteren.xmpp.uci", "CALCULATOR", "uciserver", "127.0.0.1", 5222, false, false, true);
            var registry = new RpcObjectRegistry();
            registry.registerRpcObject(new Calculator(), ClassLiteral<ICalculator>.Value);
            server.setRegistry(registry);
            server.startup();
            // The client logs in with the same account under the resource CALLER, while the server
            // uses CALCULATOR.
            XmppXmlRpcClient client = XmppXmlRpcClient.createWithNewConnection("cyteren.xmpp.uci", "CALLER", "uciserver", "127.0.0.1", 5222, false, false, true);
            client.open();
            try
            {
                // The proxy addresses the server's full JID, resource included.
                var calculator = (ICalculator)client.createRpcProxy(ClassLiteral<ICalculator>.Value, new JID("cyteren.xmpp.uci@127.0.0.1/CALCULATOR"));
                Assert.Equal(5, calculator.add(2, 3));
                server.shutdown();
                // After a restart the same proxy must still get answers: 3 + 4 gives 7.
                server.startup();
                Assert.Equal(7, calculator.add(3, 4));
            }
            finally
            {
                client.close();
                server.shutdown();
            }
        }

        [Fact]
        public void XmlRpcCallsAndFaultsKeepTheirContentInTheXmppQuery()
        {
            var call = (XmlRpcRequestPacket)ParseQuery(new XmlRpcRequestPacket("ucp.v30.requests.call.dial", new object[] { "0815 <x>", java.lang.Integer.valueOf(3) }).getChildElementXML());
            Assert.Equal("ucp.v30.requests.call.dial", call.getMethodName());
            Assert.Equal("0815 <x>", call.getParameters()[0]);
            Assert.Equal(3, ((java.lang.Integer)call.getParameters()[1]).intValue());

            var fault = (XmlRpcResponse)ParseQuery(XmlRpcResponsePacket.createOutgoingFaultResponse(2, "not available").getChildElementXML());
            Assert.True(fault.isFault());
            Assert.Equal(2, fault.getFaultCode());
            Assert.Equal("not available", fault.getFaultMessage());
        }

        /// <summary>
        /// Returns whichever IQ type the provider builds for the query: a request packet for a
        /// call, an XmlRpcResponse for a fault.
        /// </summary>
        private static org.jivesoftware.smack.packet.IQ ParseQuery(string query)
        {
            org.xmlpull.v1.XmlPullParser parser = org.xmlpull.v1.XmlPullParserFactory.newInstance().newPullParser();
            parser.setInput(new System.IO.StringReader(query));
            // Moves the parser onto the query's start tag, where parseIQ begins reading.
            parser.next();
            return new XmlRpcPacketProvider().parseIQ(parser);
        }
    }
}
