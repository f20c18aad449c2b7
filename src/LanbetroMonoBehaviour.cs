/*
 * Stands in for a script chosen by type name and gives that script values set in the Inspector. On
 * the first Update, the name/value and name/object pairs are copied into dictionaries. The named
 * type is then added to the same GameObject, and if it is an ILMonoBehaviour it gets both
 * dictionaries through ParamsLoaded. After that, the six animation events are forwarded to it;
 * while it is null they are ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class ObjectParam {
	public string name;
	public UnityEngine.Object value;
}

[System.Serializable]
public class ValueParam {
	public string name;
	public string value;
}
	
	public class LanbetroMonoBehaviour : MonoBehaviour {
	public string scriptName;
	
	public ValueParam[] valueParams;
	public ObjectParam[] objectParams;
	
	private  ILMonoBehaviour ilBehaviour;
	private bool isLoad;
	
	

	void Start(){
		isLoad = false;
	}
	
	void AnimationEvent1(){
		if (ilBehaviour!=null) {
			ilBehaviour.AnimationEvent1();
		}
	}
	
	void AnimationEvent2(){
		if (ilBehaviour!=null) {
			ilBehaviour.AnimationEvent2();
		}
	}
	
	void AnimationEvent3(){
		if (ilBehaviour!=null) {
			ilBehaviour.AnimationEvent3();
		}
	}
	
	void AnimationEvent4(string param){
		if (ilBehaviour!=null) {
			ilBehaviour.AnimationEvent4(param);
		}
	}
	
	void AnimationEvent5(string param){
		if (ilBehaviour!=null) {
			ilBehaviour.AnimationEvent5(param);
		}
	}
	
	void AnimationEvent6(string param){
		if (ilBehaviour!=null) {
			ilBehaviour.AnimationEvent6(param);
		}
	}
	
	void Update()
	{
		
		if (!isLoad) {
			// Set before loading, so if Dictionary.Add throws on a duplicate name below, loading
			// is not tried again on the next frame.
			isLoad = true;
			
			Dictionary<string, UnityEngine.Object> objdict = new Dictionary<string, UnityEngine.Object>();
			for(int i=0; i<objectParams.Length; i++){
				objdict.Add(objectParams[i].name, objectParams[i].value);
			}
			
			Dictionary<string, string> valdict = new Dictionary<string, string>();
			
			for (int i=0; i<valueParams.Length; i++) {
				valdict.Add(valueParams[i].name, valueParams[i].value);
			}
			
			Type type = Type.GetType(scriptName);
			// The as-cast leaves ilBehaviour null when the added component is not an
			// ILMonoBehaviour, which turns every event forward into a no-op.
			ilBehaviour = gameObject.AddComponent(type) as ILMonoBehaviour;
			
			if (ilBehaviour!=null) {
				
				ilBehaviour.ParamsLoaded(valdict, objdict);
			}
			
		}
	}
	
}
