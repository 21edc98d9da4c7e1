/*
 * Numbers four search keys from 0 to 3. Being internal and without attributes, the type stays
 * inside this assembly.
 */
namespace UccAPI
{
    internal enum UccFunctionKeySearchType : int
    {
        SearchByName = 0,
        SearchByEMail = 1,
        SearchByJabberId = 2,
        SearchByAccountId = 3
    }
}
