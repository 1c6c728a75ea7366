/*
 * On Start, picks one variant by defineId, which is random unless IsDefine is set. With create
 * set, it clears _modelLayer and instantiates that variant from objs2; otherwise it activates only
 * that object in objs. SetValue and CopyDateFromOther only affect this choice if they are called
 * before Start.
 */
using UnityEngine;

public class InternationalScript : MonoBehaviour {
	public GameObject[] objs;
	public bool IsDefine;
	public int defineId;
	
	public GameObject[] objs2;
	public bool create;
	public Transform _modelLayer;
	
	
	// Use this for initialization
	void Start () {
		if(!IsDefine){
			if(create)
			{
				defineId = Random.Range(0,objs2.Length);
			}else
			{
				defineId = Random.Range(0,objs.Length);
			}
		}
		
		if(create)
		{
			foreach(Transform _child in _modelLayer)
			{
				Destroy(_child.gameObject);
			}
			GameObject _model = Instantiate(objs2[defineId],Vector3.zero,Quaternion.identity) as GameObject;
			_model.transform.parent = _modelLayer;
			// Copying the prefab's name drops the "(Clone)" suffix that Instantiate adds.
			_model.name = objs2[defineId].name;
			_model.transform.localPosition = Vector3.zero;
			if(transform.name == "Spatter")
			{
				_model.transform.localEulerAngles = Vector3.zero;
			}else
			{
				// An object named "Spatter" keeps zero rotation; others get x -90 and a random yaw
				// of 0 to 179 degrees.
				_model.transform.localEulerAngles = new Vector3(-90,Random.Range(0,180),0);
			}
			
		}
		else
		{
			int i = 0;
			foreach(GameObject _ob in objs)
			{
				_ob.SetActiveRecursively(defineId == i);
				i++;
			}
		}
	}
	
	public void CopyDateFromOther(InternationalScript _data)
	{
		IsDefine = _data.IsDefine;
		defineId = _data.defineId;
		create = _data.create;
	}
	
	public void SetValue(bool _IsDefine, int _defineId,bool _create)
	{
		IsDefine = _IsDefine;
		defineId = _defineId;
		create = _create;
	}
}
