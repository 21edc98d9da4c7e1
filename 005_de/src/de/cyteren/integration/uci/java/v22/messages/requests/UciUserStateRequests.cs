/*
 * Declares the remote user-state service. Callers read a UserState, set a boolean do-not-disturb
 * flag and a chat presence string, and read or replace the avatar. The avatar can be set as an
 * Image object or from a java.io.File, and the interface enables automaticFileTransfer.
 */
using IKVM.Runtime;
using IKVM.Attributes;

namespace de.cyteren.integration.uci.java.v22.messages.requests
{
using File = global::java.io.File;
using RpcInterface = de.cyteren.com.rpc.annotation.RpcInterfaceAttribute;
using RpcValueTranslation = de.cyteren.com.rpc.annotation.RpcValueTranslationAttribute;
using UciException = de.cyteren.integration.uci.java.v22.exceptions.UciException;
using Image = de.cyteren.integration.uci.java.v22.types.Image;
using UserState = de.cyteren.integration.uci.java.v22.types.UserState;
using UciService = de.cyteren.integration.uci.java.v22.UciService;

/// <summary>
/// automaticFileTransfer is enabled, and setAvatarImageFile is the one method here that takes a
/// File.
/// </summary>
[RpcInterface("ucp.v22.requests.userState")]
[UciService("ucp.v22.requests.userState")]
[RpcValueTranslation(version=22, automaticFileTransfer=true)]
public interface UciUserStateRequests
{
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	UserState getUserState();

	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	void setDoNotDisturbSetting(bool b);

	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	void setChatPresenceMessage(string str);

	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	Image getAvatarImage();

	/// <summary>
	/// Replaces the avatar from an Image object, the same type getAvatarImage returns.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	void setAvatarImage(Image i);

	/// <summary>
	/// Sets the avatar from a java.io.File instead of an Image.
	/// </summary>
	[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
	void setAvatarImageFile(File f);

}

}
