using UnityEngine;

/// <summary>
/// Base for components that find the single scene instance of T on demand.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	protected static T instance;

	public static T GetInstance {
		get {
			// The lookup result is cached; if nothing is found, null is returned and the search
			// runs again on the next call.
			if (instance == null) {			//instance에 할당된것이 없다면 FindObjectOfType를 통해 T 형식의 객체를 할당한다.
				instance = FindObjectOfType(typeof(T)) as T;
				if(instance == null) {
					Debug.Log("Nothing" + typeof(T).ToString());
					return null;
				}
			}
			return instance;
		}
	}
}
