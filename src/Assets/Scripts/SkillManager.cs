using UnityEngine;

/// <summary>
/// Forwards the two skill buttons to CharacterManager.
/// </summary>
public class SkillManager : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void ClickSkill()
	{//왼쪽 버튼의 칼춤 스킬
		CharacterManager.Instance.SkillAttack(0);//일반 칼춤 (0의 경우)
	}
	
	public void ClickWSkill()
	{//오른쪽 버튼의 집중 화염(불 스킬)
		CharacterManager.Instance.SkillAttack2(0);//일반 집중 불(0의 경우)
	}
	
}
