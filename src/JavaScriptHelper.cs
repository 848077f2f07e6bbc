/*
 * Unity component that turns components on its own GameObject on or off, finding each one by its
 * type name.
 */
using UnityEngine;

[System.Serializable]
public class JavaScriptHelper : MonoBehaviour
{
  public JavaScriptHelper()
  {
  }

  public virtual void Start()
  {
  }

  public virtual void Update()
  {
  }

  public virtual void DisableComponent(string name)
  {
    gameObject.GetComponent(name).active = false;
  }

  public virtual void EnableComponent(string name)
  {
    // Writes the requested name to the Unity console before the lookup runs.
    Debug.Log(name);
    gameObject.GetComponent(name).active = true;
  }

  public virtual void Main()
  {
  }

}
