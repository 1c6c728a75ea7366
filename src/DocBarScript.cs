/*
 * Builds a row of button objects by cloning doc, and moves flag onto a chosen one. Init must run
 * before SetFlag, because it fills docs, and calls to Init after the first are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class DocBarScript : MonoBehaviour {
	
	public List<Transform> docs;
	public Transform flag;
	public GameObject doc;
	public List<GuiButton> docBtn;
	public bool inited = false;
	public int countOfDoc=3;
	
	public void Init( int _count)
	{
		if(!inited)
		{
			inited = true;
			countOfDoc = _count;
			DrawnDoc();
		}
	}
	
	public void SetFlag(int _index)
	{
		Vector3 tmp = docs[_index].localPosition;
		tmp.z = 1;
		flag.localPosition = tmp;
	}
	
	private void DrawnDoc()
	{
		docBtn = new List<GuiButton>();
		docs = new List<Transform>();
		docBtn.Add(doc.GetComponent<GuiButton>());
		docs.Add(doc.transform);
		for(int i = 1 ; i < countOfDoc; i++)
		{
			GameObject _doc = Instantiate(doc,Vector3.zero,Quaternion.identity) as GameObject;
			_doc.transform.parent = transform;
			// Clone i sits at x = -140 + 60i, for example -80 for i=1 and -20 for i=2, all at y
			// 280, while the original doc stays as entry 0.
			_doc.transform.localPosition = new Vector3(-140 + i*60,280,0);
			_doc.transform.localScale = doc.transform.localScale;
			GuiButton _btn = _doc.GetComponent<GuiButton>();
			_btn.FillButtonRect();
			docBtn.Add(_btn);
			docs.Add(_doc.transform);
		}
	}
}
