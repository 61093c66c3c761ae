/*
 * Picks a random miss target for a shot: the miss size and shooting direction choose one of six
 * Transform arrays, and one element is returned at random.
 */
using UnityEngine;

public class cMissedShotPositions : MonoBehaviour
{
	public enum eMissAmount
	{
		SMALL,
		MEDIUM,
		LARGE
	}
	
	public Transform[] m_SmallMissLeft;
	public Transform[] m_MediumMissLeft;
	public Transform[] m_BigMissLeft;
	
	public Transform[] m_SmallMissRight;
	public Transform[] m_MediumMissRight;
	public Transform[] m_BigMissRight;

	public Transform GetMissedPosition(eMissAmount miss, cShootingManager.eShootingDirection direction)
	{
		int missIndex = 0;

		switch(miss)
		{
			case eMissAmount.SMALL:
				// Any direction other than LEFT takes the right-hand arrays.
				if(direction == cShootingManager.eShootingDirection.LEFT)
				{
					// Random.Range with ints excludes the upper bound, so indices run from 0 to
					// Length - 1.
					missIndex = Random.Range(0, m_SmallMissLeft.Length);
					return m_SmallMissLeft[missIndex];
				}
				else
				{
					missIndex = Random.Range(0, m_SmallMissRight.Length);
					return m_SmallMissRight[missIndex];
				}

			case eMissAmount.MEDIUM:
				if(direction == cShootingManager.eShootingDirection.LEFT)
				{
					missIndex = Random.Range(0, m_MediumMissLeft.Length);
					return m_MediumMissLeft[missIndex];
				}
				else
				{
					missIndex = Random.Range(0, m_MediumMissRight.Length);
					return m_MediumMissRight[missIndex];
				}

			case eMissAmount.LARGE:
				if(direction == cShootingManager.eShootingDirection.LEFT)
				{
					missIndex = Random.Range(0, m_BigMissLeft.Length);
					return m_BigMissLeft[missIndex];
				}
				else
				{
					missIndex = Random.Range(0, m_BigMissRight.Length);
					return m_BigMissRight[missIndex];
				}
		}
		// Reached only for a value outside the three miss sizes.
		return null;
	}
}
