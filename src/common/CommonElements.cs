/*
 * Holds one enum key, MAIN_CAMERA, with the implicit value 0.
 */
namespace torverix.common 
{
    public enum CommonElements 
    {
		MAIN_CAMERA
    }
}
