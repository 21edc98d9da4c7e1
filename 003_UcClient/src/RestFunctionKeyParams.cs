/*
 * Describes one kind of REST function key for the editor: its type, whether it appears in the
 * menu, and its menu name. The name is looked up from the localization id once, at construction.
 * ToString returns that name, so controls listing these objects show it.
 */
using IO.Swagger.Model;
using UccAPI;

namespace UcClient
{
	/// <summary>
	/// Helper class for editing custom function keys.
	/// </summary>
	public class RestFunctionKeyParams
	{
		internal RestFunctionKeyParams(FunctionKey.FunctionKeyTypeEnum restFunctionKeyType, bool showInMenu,
			string genericMenuNameLocalizationId)
		{
			RestFunctionKeyType = restFunctionKeyType;
			ShowInMenu = showInMenu;
			GenericMenuNameLocalizationId = genericMenuNameLocalizationId;
			GenericMenuName = UccUtils.GetString(genericMenuNameLocalizationId);
		}

		internal FunctionKey.FunctionKeyTypeEnum RestFunctionKeyType { get; private set; }

		internal string GenericMenuName { get; private set; }

		internal string GenericMenuNameLocalizationId { get; private set; }

		internal bool ShowInMenu { get; private set; }

		public override string ToString()
		{
			return GenericMenuName;
		}
	}
}
