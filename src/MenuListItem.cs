/*
 * Generic list entry that keeps a model, shows GetLabelString on its label and raises ItemSelected
 * with the model when selected. Hovering toggles a highlight sprite, which is cleared on enable
 * and disable so it never stays lit after the item is hidden.
 */
using UnityEngine;

public class MenuListItem<T> : MonoBehaviour {

	public delegate void ItemSelectedDelegate(T model);
	public event ItemSelectedDelegate ItemSelected;
	
	[SerializeField] UILabel Label;
	[SerializeField] UISprite SpriteHighlight;
	
	protected T _model;
	public T Model
	{
		get { return _model; }
	}
	
	void OnEnable()
	{
		SetHighlight(false);
	}
	
	void OnDisable()
	{
		SetHighlight(false);
	}
	
	public void Initialize(T model)
	{
		_model = model;
		
		// The label is optional; the model is stored either way.
		if(Label != null)
		{
			Label.text = GetLabelString();
		}
	}
	
	public void OnSelected()
	{
		if(ItemSelected != null)
		{
			ItemSelected(_model);
		}
	}
	
	public void OnHoverOver()
	{
		SetHighlight(true);
	}

	public void OnHoverExit()
	{
		SetHighlight(false);
	}
		
	/// <summary>
	/// Subclasses override this to format the model; the base version returns null for a model
	/// equal to default(T), such as 0 for an int.
	/// </summary>
	protected virtual string GetLabelString()
	{
		if(_model.Equals(default(T)))
		{
			return null;
		}
		
		return _model.ToString();
	}
		
    protected void SetHighlight(bool highlightVisibility)
    {
        if(SpriteHighlight != null){ SpriteHighlight.gameObject.SetActive( highlightVisibility ); }
    }
}
