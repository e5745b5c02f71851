
/*
 * Contract for a shared model with a read-write integer ID, a name, a room name and two integer
 * values, Parties and GameOver.
 */
namespace torverix.cross.models
{
    public interface ICrossModel
    {
        int ID
        {
            get;
            set;
        }

        string Name
        {
            get;
            set;
        }

        string RoomName
        {
            get;
            set;
        }

        int Parties
        {
            get;
            set;
        }

        int GameOver
        {
            get;
            set;
        }
    }
}
