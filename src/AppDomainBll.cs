/*
 * An empty Unity component with only a parameterless constructor and no behavior.
 */
using UnityEngine;

public class AppDomainBll : MonoBehaviour
{

	public AppDomainBll ()
	{
	}
	
}
