/*
 * Adds no members, so all of its behavior comes from CarUIBase.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UipBlock:CarUIBase
{

}
