/*
 * Lists screen identifiers in the order GAME 0, START_MENU 1, NONE 2.
 */
namespace torverix.common
{
    public enum CommonScreens
    {
		GAME,
		START_MENU,
		NONE

	}
}
