using UnityEngine;

public class ParticleClass : MonoBehaviour
{

	public Point[] PointArray = new Point[15];
	private float restingLength;
	Color c1 = Color.yellow;
	Color c2 = Color.yellow;

	int lengthOfPointArray = 100;
	float lineLength = 1.5f;

	//Phys Sim Specific
	float gravityAmt = -0.0015f;
	
	public void SetLineInfo(float tempLineLength, int tempLengthOfPointArray, Vector3 baitFinalV3, Vector3 playerPosV3){
		if (GetComponent<LineRenderer>() == null){SetUp();}
		GetComponent<LineRenderer>().positionCount = tempLengthOfPointArray;
		lineLength = tempLineLength;
		lengthOfPointArray = tempLengthOfPointArray;

		PointArray = new Point[lengthOfPointArray];

		for (int i = 0; i < PointArray.Length; i++)
		{
			PointArray[i] = new Point();
			// Points are spread in a straight line at i/n of the way from player to bait, so with
			// n = 4 they sit at 0, 0.25, 0.5 and 0.75; the last never reaches the bait.
			Vector3 startPos = new Vector3(((baitFinalV3.x-playerPosV3.x) * ((float)i/lengthOfPointArray))+playerPosV3.x, ((baitFinalV3.y-playerPosV3.y) * ((float)i/lengthOfPointArray))+playerPosV3.y, 0);
			PointArray[i].Pos = startPos;
			PointArray[i].OldPos = startPos;
		}
	}
	

	// Use this for initialization
	void Start()
	{
		if (GetComponent<LineRenderer>()==null){SetUp();}
	}

	public void SetUp(){
		//Set up initial positions of points in all points array of respective lines
		float tempX = 0;
		float tempY = 0;
		for (int i = 0; i < PointArray.Length; i++)
		{
			PointArray[i] = new Point();
			PointArray[i].Pos = new Vector3(tempX, tempY, 0);
			PointArray[i].OldPos = new Vector3(tempX, tempY, 0);
			tempX += lineLength / lengthOfPointArray;
		}

		//Create the line renderers before simulating
		LineRenderer tempLineRend = gameObject.AddComponent<LineRenderer>();
		tempLineRend.material = new Material(Shader.Find("Sprites/Default"));
		tempLineRend.widthMultiplier = 0.01f;
		tempLineRend.positionCount = lengthOfPointArray;
		float alpha = 1.0f;
		Gradient gradient = new Gradient();
		gradient.SetKeys(
			new GradientColorKey[] { new GradientColorKey(c1, 0.0f), new GradientColorKey(c2, 1.0f) },
			new GradientAlphaKey[] { new GradientAlphaKey(alpha, 0.0f), new GradientAlphaKey(alpha, 1.0f) }
		);
		tempLineRend.colorGradient = gradient;
	}

	// Update is called once per frame
	public void Update()
	{
		LineRenderer tempLineRend = GetComponent<LineRenderer>();

		// PointArray must hold at least lengthOfPointArray points for this copy.
		Vector3[] arrTemp = new Vector3[lengthOfPointArray];

		//Sets the line's anchor points based on the particles' positions
		for (int i = 0; i < lengthOfPointArray; i++)
			arrTemp[i] = PointArray[i].Pos;
		tempLineRend.SetPositions(arrTemp);
	}

	void FixedUpdate()
	{
		UpdateMotion();
	}

	public void UpdateMotion()
	{
		//Start the verlet integration to make the particles move
		for (int pp = 0; pp < PointArray.Length; pp++)
		{
			// Acceleration is overwritten every step, so gravity never accumulates here.
			PointArray[pp].Acceleration = new Vector3(0, gravityAmt, 0);
			Verlet(PointArray[pp], Time.fixedDeltaTime);
		}
		// More iterations on the contraints solve the joints a little better.
		// 4-8 iterations is usually a good number. More iterations will be more expensive though.
		for (int i = 0; i < 6; i++)
		{
			//Apply constraints will simulate the rope
			for (int p = 0; p < PointArray.Length; p++)
			{
				//Apply the pole constraints between the points
				if (p + 1 < PointArray.Length)
				{
					// Each of the n-1 segments rests at lineLength / n, e.g. 1.5 / 100 = 0.015.
					restingLength = lineLength/lengthOfPointArray;
					PoleConstraint(PointArray[p], PointArray[p + 1], restingLength);
				}
			}
		}
	}

	//A verlet integration which applies movement to each individual point
	void Verlet(Point p, float dt)
	{
		Vector3 temp = p.Pos;
		// Velocity is implicit as Pos - OldPos; a point at rest gains only the gravity term each
		// step.
		p.Pos += (p.Pos - p.OldPos) + p.Acceleration * dt;
		p.OldPos = temp;
	}

	//A constraint which decides the movement between two points
	void PoleConstraint(Point p1, Point p2, float restLength)
	{
		Vector3 delta = p2.Pos - p1.Pos;
		float deltaLength = delta.magnitude;
		float diff = (deltaLength - restLength) / deltaLength;

		// Each end moves half the error, pulling together when stretched and apart when
		// compressed.
		p1.Pos += delta * diff * 0.5f;
		p2.Pos -= delta * diff * 0.5f;
	}
}
