/*
 * Keeps the RestApiResult passed to HandleAsyncRestApiResult; Result is null until then.
 */
namespace UccAPI
{
    public class WaitableRestApiResult
    {
        public RestApiResult Result { get; private set; }

        public void HandleAsyncRestApiResult(RestApiResult restApiResult)
        {
            Result = restApiResult;
        }
    }
}
