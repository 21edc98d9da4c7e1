/*
 * Numbers seventeen color slots from 0 to 16 as a plain int enum. It has no data contract
 * attributes, so the data contract serializer gives these members no wire names.
 */
namespace UccAPI
{
    public enum UccColors : int
    {
        UccControlBackgroundColor = 0,
        UccControlBackgroundColorEditable = 1,

        UccTextColor = 2,
        UccTextColorEditable = 3,
        UccTextColorLight = 4,

        UccBorderColor = 5,
        UccBorderColor2 = 6,
        UccFillColorSelected = 7,
        UccFillColorMouseOver = 8,

        UccFillColorHeaders = 9,

        UccTextColorSelected = 10,
        UccTextColorMouseOver = 11,

        UccTextColorHeaders = 12,
        UccTextColorHeadersDisabled = 13,

        White = 14,
        Gray = 15,
        Red = 16
    }
}
