/*
 * Raises the shared PlayerTimer._damage by 10 on each hit with a Boundary or AICar object and
 * moves a UISlider up by 0.1 to show it.
 */
using UnityEngine;

public class CarDamage : MonoBehaviour {
	public GameObject		 	        _damageBar;
	private UISlider			        _damage;

	void Start () {		
		_damage = _damageBar.GetComponent<UISlider>();
	}

	void OnCollisionEnter(Collision _collision){
		if(_collision.gameObject.tag == "Boundary") {
			// The check runs before the add, so a hit at exactly 100 still applies and takes the
			// value to 110.
			if(PlayerTimer._damage <= 100)
			{
				PlayerTimer._damage += 10;
				ChangeSliderValue();
			}
		}
		else if(_collision.gameObject.tag == "AICar"){
			if(PlayerTimer._damage <= 100)
			{
				PlayerTimer._damage += 10;
				ChangeSliderValue();
			}
		}
	}
	
	void ChangeSliderValue()
	{
		if(_damage == null)
		{
			Debug.LogError("Progress Object missing UISlider");
		}
		else if(_damage.value <= 1)
		{
			_damage.value = _damage.value + 0.1f;
		}
	}
}
