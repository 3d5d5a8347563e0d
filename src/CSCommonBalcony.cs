/*
 * Defines two enums whose values start at 1, so the default 0 matches no member.
 */
namespace SelbeRio
{
    public enum BALCONY_CREATE_STATE
    {
        BALCONY_CREATE_DRAW = 1,
        /// <summary>
        /// Values continue implicitly, so this is 2, then 3 and 4.
        /// </summary>
        BALCONY_CREATE_OPERATE,
        BALCONY_CREATE_MOVE,
        BALCONY_CREATE_MOVE_Point
    };

    public enum BALCONY_TYPE
    {
        COMMON_BALCONY = 1
    }
}
