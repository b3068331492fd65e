using UnityEngine;

public class GenerateFireWorkParticle : MonoBehaviour
{
	//the effect object to generate
	GameObject CreatedObject;
	public GameObject[] FireworkPrefab;
	int RandomValue;
	public int HowmanyTimes;
	
	//delay time to gen an effect
	public float DelayTime;
	
	//positions
	float Width_X,Width_Y,Width_Z;
	public float RotationMax_X;
	public float RotationMax_Y;
	public float RotationMax_Z;
	
	
	public bool UseSameRotation;
	bool RotationDecided;
	
	//parameters for the objects created
	float CurrentX_Pos,CurrentY_Pos,CurrentZ_Pos;
	float CurrentX_Rotation,CurrentY_Rotation,CurrentZ_Rotation;

	//counters
	float TimeCounter;
	int EffectCounter;
	float Trigger;
	
	//parent object
	public bool DetachToWorld = true;
	
	void Start()
	{
		// Seconds between spawns, e.g. DelayTime 2 and HowmanyTimes 4 give 0.5. With HowmanyTimes
		// 0 the float division yields infinity and nothing spawns.
		Trigger = DelayTime/HowmanyTimes;
	}

	void Update()
	{
		//update counter
		TimeCounter += Time.deltaTime;
		
		//check if it is time to set an effect
		if (TimeCounter > Trigger && EffectCounter < HowmanyTimes)
		{
			//get a random number
			RandomValue = (int)Mathf.Floor(Random.value*(FireworkPrefab.Length));

			//set position randomly
			CurrentX_Pos = transform.position.x+ Random.value*Width_X - Width_X*0.5f;
			CurrentY_Pos = transform.position.y + Random.value*Width_Y - Width_Y*0.5f;
			CurrentZ_Pos = transform.position.z + Random.value*Width_Z - Width_Z*0.5f;
			// With UseSameRotation, the random angles are drawn on the first spawn and reused for
			// every later one.
			if((UseSameRotation == false) || (RotationDecided == false))
			{
				CurrentX_Rotation =  transform.rotation.x + Random.value*RotationMax_X*2 - RotationMax_X;
				CurrentY_Rotation =  transform.rotation.y + Random.value*RotationMax_Y*2 - RotationMax_Y;
				CurrentZ_Rotation =  transform.rotation.z + Random.value*RotationMax_Z*2 - RotationMax_Z;
				
				RotationDecided = true;
			}
			
			//create an effect
			CreatedObject = Instantiate
				(FireworkPrefab[RandomValue],
				new Vector3(CurrentX_Pos, CurrentY_Pos, CurrentZ_Pos),
				transform.rotation
				)as GameObject;
				// The random angles are applied on top of the spawner's own rotation given to
				// Instantiate.
				CreatedObject.transform.Rotate(CurrentX_Rotation, CurrentY_Rotation, CurrentZ_Rotation);
				//attach to parent
				if(!DetachToWorld)
				{
					// Only when detaching is off do effects follow the spawner as children.
					CreatedObject.transform.parent = transform;
				}
			//adjust
			TimeCounter -= Trigger;
			EffectCounter ++;
		}
	}
}
