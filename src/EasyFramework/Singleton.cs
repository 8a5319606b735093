namespace EasyFramework
{
    /// <summary>
    /// Base of the plain (non-MonoBehaviour) managers: the first access to Instance creates the
    /// one object, which then lives as long as the program.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static T m_instance;

        public static T Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new T();
                }
                return m_instance;
            }
        }
    }
}
