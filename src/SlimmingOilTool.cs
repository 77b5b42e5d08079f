/*
 * Clears oil sprites by rubbing. Each rub sets the touched sprite's alpha from its rub count, and
 * when rubbing a sprite ends, its collider is disabled and counted. When spriteCount sprites are
 * done, the tool shows particles, returns, finishes and reports oil to ExerciseUI.
 */
using UnityEngine;
using DG.Tweening; 

public class SlimmingOilTool : RubTool
{
	public int spriteCount = 5;

	private int m_spriteCleanedCount = 0;
	private bool isPlaySound;

	protected override void Start()
	{
		base.Start();
		isPlaySound = true;
	}

	protected override void OnRub(Collider2D col)
	{
		base.OnRub(col);

		if (isPlaySound)
		{
			AudioManager.Instance.PlaySoundEffect("Sound/Lv1/6- Ew! It's so sticky!");
			isPlaySound = false;
		}

        SpriteRenderer sp = col.transform.GetComponent<SpriteRenderer>();
		if (sp != null)
		{
			// The alpha works out to getCount(col.name) divided by rubCount, e.g. 2 of 5 gives
			// 0.4. At exactly 1, the sprite fades out over 3 s instead.
			float alpha = 1 - (float)(rubCount - getCount(col.name)) / (float)rubCount;
			if (alpha == 1f)
			{
                sp.DOFade(0, 3f);
			}
			else
			{
				sp.color = new Color(sp.color.r, sp.color.g, sp.color.b, alpha);
            }
        }
	}

	protected override void OnRubEnd(Collider2D col)
	{
		base.OnRubEnd(col);

		// Disabling the collider stops further rubs on this sprite. ResetStatus turns it back on.
		col.enabled = false;
		m_spriteCleanedCount++;

		if (m_spriteCleanedCount == spriteCount)
		{
			showToolParticles(m_drag.transform.position);

			m_drag.BackPosition();
			finishTool();

			ExerciseUI._instance.CheckFinish("oil");
			ExerciseUI.FinishOil();
			SetTouchEnable(false);
			SetDragEnable(false);
			m_drag.enabled = false;
		}
	}

    public override void ResetStatus()
    {
        base.ResetStatus();
        m_spriteCleanedCount = 0;
        foreach (var col in colliders)
        {
            col.enabled = true;
            SpriteRenderer sp = col.transform.GetComponent<SpriteRenderer>();
            if (sp != null)
            {
                sp.color = new Color(sp.color.r, sp.color.g, sp.color.b, 1f);
            }
        }
    }
}
