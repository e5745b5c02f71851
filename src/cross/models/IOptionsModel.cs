
/*
 * Contract for read-write options: two booleans, InvertControls and Sound, an integer ControlMode
 * and a PlayerName string.
 */
namespace torverix.cross.models
{
    public interface IOptionsModel
    {
        bool InvertControls
        {
            get;
            set;
        }

        int ControlMode
        {
            get;
            set;
        }

        bool Sound
        {
            get;
            set;
        }

        string PlayerName
        {
            get;
            set;
        }
    }
}
