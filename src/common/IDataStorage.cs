using UnityEngine;

namespace torverix.common
{
    /**
	 * Service to manage user datas to make it persist in the game
	 */
    public interface IDataStorage
    {

        void set( string key, string value );
        void set( string key, float value );
        void set( string key, int value );
        void set( string key, bool value );

        string getString( string key );
        float getFloat( string key );
        int getInt( string key );
        /// <summary>
        /// Only the bool getter takes a fallback for a missing key, defaulting to false.
        /// </summary>
        bool getBool( string key, bool defaultIfNotExists = false );
    }
}
