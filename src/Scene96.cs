/*
 * Records AfterScene96 as a city condition and immediately starts changeScene with 40.
 */
using UnityEngine;

public class Scene96 : Scene
{
    protected override void Awake()
    {
        base.Awake();
        ParserValues.addCityCondition("AfterScene96");
        StartCoroutine(changeScene(40));
    }

    protected override void Update()
    {
        base.Update();
    }
}
