/*
 * Sets up one level of a flag-placing picture game and places the flags. LevelNEW starts the
 * picture download into holst2, builds holst's polygon collider from four pixel points, and starts
 * MoveProgressBar, which eases the bar toward progressBarValu and picks the krab frame. popal
 * instantiates a flag with seven circular sector colliders around the given point and records it
 * in old_flags2. centr adds a central flag and turns every recorded flag toward it. help_flag lays
 * out six hint buttons, and button_help_flag_one turns one of them into a real flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using I2.Loc;

public class game : MonoBehaviour {

	public statics _statics;
    
	public GameObject holst;
	public Transform scena;

	public tk2dSpriteAnimator krab;
	public tk2dTextMesh zagadka_tx;
	public tk2dSpriteFromTexture holst2;

	public tk2dUIProgressBar progressBar;
    
    /// <summary>
    /// объект для отключения триггера и клика
    /// </summary>
    public GameObject holst_off;

	private Vector2[] points;

	/// <summary>
	/// Every flag made by popal, in placement order; centr rotates all of them.
	/// </summary>
	public ArrayList old_flags2 = new ArrayList();
    public float progressBarValu;
    public float progressBarChaseVelocity;
	private float smoothTime;

	public bool isTrigger = true;
	private string adress = "http://images.example/level/picture.jpg";
    private string zagadka = "Владимир Этуш Владимир Этуш Владимир Этуш Владимир Этуш Владимир Этуш ";
	private float max_dlina = 368.81f;
	private GameObject _flags_centr;

	void Start ()
	{
		LevelNEW();
	}

	// Update is called once per frame
	void Update ()
	{}

	//---------- нажатие на кнопку исчезновение одного флага
	public void button_help_flag_one(Transform tr)
	{
		tr.parent.gameObject.SetActive(false);
		// The flag goes 0.26 units below the hint button, whose parent is hidden first.
		popal(tr.position.x, tr.position.y - 0.26f);
	}

    //--------- нажатие на кнопку помощи раставления всех флагов
	public void button_help_flag()
	{
		isTrigger = false;
		help_flag();
    }

	public void lookAtCollaider()
	{
		centr();
	}

	void help_flag()
	{
		int count_flag = 6;
		string[,] new_flag = new string[6, 2] {{"49.6", "125.55"}, {"207.6", "285.55"}, {"211.6", "39.55"},{"44.6","209.55"}, {"368.6","202.55"}, {"208.6","121.55"}};
		for(int i=0;i<count_flag;i++)
		{
			// Pixel coordinates become world units by dividing by 100 and negating y, so (49.6,
			// 125.55) becomes (0.496, -1.2555).
			float __x = float.Parse(new_flag[i,0], CultureInfo.InvariantCulture);
			__x/=100;
			float __y = float.Parse(new_flag[i,1], CultureInfo.InvariantCulture);
			__y = (__y/100)*-1;
			var popitka = (GameObject)Resources.Load("mega_flag_boutton", typeof(GameObject));
			_flags_centr = Instantiate(popitka, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
			_flags_centr.name = "mega_flag";
			_flags_centr.transform.parent = this.transform;
			// The local position adds holst's world position plus 3.29 + 80 on y, so the first
			// hint sits at holst.x + 0.496, holst.y + 82.0345, z -6.
			_flags_centr.transform.localPosition = new Vector3(__x + holst.transform.position.x, __y+3.29f+80 + holst.transform.position.y, -6);
		}
	}

    /// <summary>
    /// зеленый квадрат загрузки
    /// </summary>
    /// <returns></returns>
    IEnumerator MoveProgressBar()
    {
        // Runs until the object is stopped or destroyed; restart_krab stops the running loop before
        // it starts a new one.
        while (true)
        {
            progressBar.Value = Mathf.SmoothDamp(progressBar.Value, progressBarValu, ref progressBarChaseVelocity,
                smoothTime, Mathf.Infinity, tk2dUITime.deltaTime);

            // The krab frame follows the target value, not the animated bar: 0.4 gives frame 3,
            // 0.9 or 1 gives frame 0, and 0.02 gives frame 4.
            if (progressBarValu < 0.201)
            {
                krab.SetFrame(4);
            }
            else if (progressBarValu < 0.401)
            {
                krab.SetFrame(3);
            }
            else if (progressBarValu < 0.601)
            {
                krab.SetFrame(2);
            }
            else if (progressBarValu < 0.701)
            {
                krab.SetFrame(1);
            }
            else {
                krab.SetFrame(0);
            }
            yield return 0;
        }
    }

    /// <summary>
    /// поставить каждый флаг
    /// </summary>
    public void popal(float x, float y)
    {
        Debug.Log("  lookAtCollaider");

        var mega_flag_perf = (GameObject)Resources.Load("mega_flag", typeof(GameObject));
        GameObject _new_mega_flag = Instantiate(mega_flag_perf, new Vector3(x, y + 5f + 80, -2f), Quaternion.identity) as GameObject;
        // Bolvanki goes 80 units above the given point and the visible flag 5 units above that;
        // the -80 collider offsets set below move the detection circles back down by the same 80.
        _new_mega_flag.gameObject.transform.Find("Bolvanki").GetComponent<Transform>().position = new Vector3(x, y + 80, 2f);
        _new_mega_flag.name = "mega_flag";
        old_flags2.Add(_new_mega_flag);
        _new_mega_flag.transform.parent = this.transform;
        
        float dlina = max_dlina * 100 / 598;
        Debug.Log(dlina + " proc");

        Vector3 vectorA = new Vector3(-1.434114f, -1.654954f, 0);
		Vector3 vectorB = new Vector3(3.534518f, 1.585866f, 0);

		float dist = Vector3.Distance(vectorA, vectorB);
		// dlina = 368.81 * 100 / 598 ≈ 61.67 and the distance between the two fixed vectors is
		// about 5.93, so per_detect ≈ 5.93 * 61.67 / 100 ≈ 3.66; the trailing /100*100 cancels
		// out.
		float per_detect = ((dist*dlina)/100)/100*100;
        
        _new_mega_flag.gameObject.transform.Find("flags_mc").GetComponent<tk2dSpriteAnimator>().SetFrame(0);
        ///---------- sektor 1 это дырка под флагом area_1
		_new_mega_flag.gameObject.transform.Find("Bolvanki/sector_1").GetComponent<CircleCollider2D>().radius = 0.02f;
        _new_mega_flag.gameObject.transform.Find("Bolvanki/sector_1").GetComponent<CircleCollider2D>().offset = new Vector3(0, -80f, 0);
        //--вот дальше идут все квадраты на которые растягивается дырка по порядку
        _new_mega_flag.gameObject.transform.Find("Bolvanki/sector_2").GetComponent<CircleCollider2D>().radius = per_detect * 10 / 100;
		_new_mega_flag.gameObject.transform.Find("Bolvanki/sector_2").GetComponent<CircleCollider2D>().offset = new Vector3(0, -80f, 0);
		_new_mega_flag.gameObject.transform.Find("Bolvanki/sector_3").GetComponent<CircleCollider2D>().radius = per_detect * 40 / 100;
        _new_mega_flag.gameObject.transform.Find("Bolvanki/sector_3").GetComponent<CircleCollider2D>().offset = new Vector3(0, -80f, 0);
		_new_mega_flag.gameObject.transform.Find("Bolvanki/sector_4").GetComponent<CircleCollider2D>().radius = per_detect * 70 / 100;
        _new_mega_flag.gameObject.transform.Find("Bolvanki/sector_4").GetComponent<CircleCollider2D>().offset = new Vector3(0, -80f, 0);
		_new_mega_flag.gameObject.transform.Find("Bolvanki/sector_5").GetComponent<CircleCollider2D>().radius = per_detect * 80 / 100;
        _new_mega_flag.gameObject.transform.Find("Bolvanki/sector_5").GetComponent<CircleCollider2D>().offset = new Vector3(0, -80f, 0);
		_new_mega_flag.gameObject.transform.Find("Bolvanki/sector_6").GetComponent<CircleCollider2D>().radius = per_detect * 100 / 100;
        _new_mega_flag.gameObject.transform.Find("Bolvanki/sector_6").GetComponent<CircleCollider2D>().offset = new Vector3(0, -80f, 0);
        _new_mega_flag.gameObject.transform.Find("Bolvanki/sector_7").GetComponent<CircleCollider2D>().radius = 1000;
        _new_mega_flag.gameObject.transform.Find("Bolvanki/sector_7").GetComponent<CircleCollider2D>().offset = new Vector3(0, -80f, 0);
        Debug.Log(_new_mega_flag.gameObject.transform.Find("Bolvanki/sector_7").GetComponent<CircleCollider2D>().radius + " cvvvvvvvvvv");
    }

	void centr()
	{
        ////--------------- ставит прозрачный флаг по центр и поворачивает все флаги к центру
		float __x = 49.6f;
        __x /= 100;
		float __y = 125.55f;
        __y = (__y / 100) * -1;
        var popitka = (GameObject)Resources.Load("mega_flag2", typeof(GameObject));
		_flags_centr = Instantiate(popitka, new Vector3(__x, __y, 0f), Quaternion.identity) as GameObject;
		_flags_centr.name = "flags_centra";
		_flags_centr.transform.parent = holst.transform;
		// Because the central flag is parented to holst, its local position is (0.496, -1.2555 + 5
		// + 3.29, -2), the same pixel point as the first hint.
		_flags_centr.transform.localPosition = new Vector3(__x, __y+5f+3.29f, -2f);

		if(_flags_centr != null && old_flags2.Count > 0)
		{
			for(int i = 0;i<old_flags2.Count;i++)
			{
				Vector3 diff = _flags_centr.transform.position - (old_flags2[i] as GameObject).transform.position;
				diff.Normalize ();
				float rot_z = Mathf.Atan2 (diff.y, diff.x) * Mathf.Rad2Deg;
                // Adding 90 degrees aims each flag's local -y axis at the central flag: a flag
                // straight below the centre has a diff angle of 90, gets a rotation of 180, and so
                // has its bottom facing up toward the centre.
                rot_z += 90;
				(old_flags2[i] as GameObject).transform.rotation = Quaternion.AngleAxis (rot_z, Vector3.forward);
			}		
		}
	}

    /// <summary>
    /// загрузить текстуру, задать размер поля и анимацию можно в статиках
    /// </summary>
    void LevelNEW()
    {
        // The download coroutine runs alongside the rest of the setup, and the texture is replaced
        // whenever the download finishes.
        WWW www = new WWW(adress);
        StartCoroutine(requestHandler(www));

        string[,] polygon = new string[4,2]{{"9.6","86.55"},{"9.6", "163.55"},{"84.6","163.55"},{"84.6","84.55"}};

        // polygon.Length counts all 8 strings, so halving it gives 4 points; (9.6, 86.55) becomes
        // (0.096, -0.8655) in world units.
        points = new Vector2[polygon.Length / 2];
        for (int i = 0; i < polygon.Length / 2; ++i)
        {
            points[i] = new Vector2( float.Parse(polygon[i, 0], CultureInfo.InvariantCulture) / 100, (float.Parse(polygon[i, 1], CultureInfo.InvariantCulture) / 100)*-1);
        }
		PolygonCollider2D pc = holst.GetComponent<PolygonCollider2D>();
		pc.SetPath(0, points);
		pc.offset = new Vector2(0, 3.29f);

        krab.Stop();
        krab.SetFrame(2);
        progressBarValu = 0.4f;
        smoothTime = 0.007f;
        StartCoroutine("MoveProgressBar");
        ///---------- иллюстрация с появлением
        zagadka_tx.text = zagadka;
        // StartCoroutine runs MoveProgressBar up to its first yield right away, so its first
        // SmoothDamp step uses 0.007 and jumps the bar almost to 0.4; every later frame eases with
        // 1.7.
        smoothTime = 1.7f;
        holst_off.GetComponent<tk2dBaseSprite>().color = new Color(1f, 1f, 1f, 0f);
    }

    public void restart_krab()
    {
        // StopCoroutine with a name only reaches coroutines started with that name, as both
        // LevelNEW and this method do.
        StopCoroutine("MoveProgressBar");
        StartCoroutine("MoveProgressBar");
    }

    IEnumerator requestHandler (WWW wArg)
    {
        yield return wArg;
        // On a download error the canvas texture stays as it was.
        if (!string.IsNullOrEmpty(wArg.error))
            yield break;
        // A texture of the downloaded size, RGB24 with mipmaps, is assigned first and then filled
        // in place.
        holst2.GetComponent<Renderer>().material.mainTexture = new Texture2D(wArg.texture.width, wArg.texture.height, TextureFormat.RGB24, true);
        wArg.LoadImageIntoTexture(
            (holst2.GetComponent<Renderer>().material.mainTexture) as Texture2D
                                  );
        wArg.Dispose();
        wArg = null;
    }
}
