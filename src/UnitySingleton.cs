/*
 * Gives one component of type T per type argument. The first read of Instance makes a GameObject
 * named after T, marks it to survive scene loads and adds T to it.
 */
using UnityEngine;

//挂在一个跨场景存在的GameObject上
public class UnitySingleton<T> : MonoBehaviour where T : MonoBehaviour, new()
{
    private static T m_instance;

    public static T Instance
    {
        get
        {
            if (m_instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                m_instance = go.AddComponent<T>();
            }
            return m_instance;
        }
    }
}
