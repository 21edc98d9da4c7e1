/*
 * WCF contract for reading and writing redirect settings. GetRedirectSettings filters by type and
 * group ID and sorts by one property, in ascending order when sortAscending is true.
 * SetRedirectSettings takes a batch of the same objects that SetRedirectSetting takes one at a
 * time.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace UccAPI
{
    [ServiceContract(Namespace = "http://cyteren/ucclient", Name = "UccRedirectRequests", SessionMode = SessionMode.Required)]
    public interface IUccRedirectRequests
    {
        [OperationContract]
        List<UccRedirectSetting> GetRedirectSettings(UccRedirectSettingType redirType, string groupId,
            UccRedirectSettingsProperties sortBy, bool sortAscending);

        [OperationContract]
        void SetRedirectSetting(UccRedirectSetting redirSetting);

        [OperationContract]
        void SetRedirectSettings(List<UccRedirectSetting> redirSettings);
    }
}
