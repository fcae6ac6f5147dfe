/*
 * Forwards pointer events onto a world-space screen. The pointer ray from eventCamera is cast
 * against scene physics. The hit's texture coordinate is then scaled to pixels of screenCamera's
 * target texture, and screenCaster raycasts the UI at that point. When nothing is hit, no results
 * are added.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BlahBlah : GraphicRaycaster
{
    public Camera screenCamera;
    public GraphicRaycaster screenCaster;
    public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
    {
        if (Physics.Raycast(eventCamera.ScreenPointToRay(eventData.position), out var rch))
        {
            Vector3 textureCoord = new Vector3(rch.textureCoord.x, rch.textureCoord.y);
            textureCoord.x *= screenCamera.targetTexture.width;
            textureCoord.y *= screenCamera.targetTexture.height;
            eventData.position = textureCoord;
            screenCaster.Raycast(eventData, resultAppendList);
        }
    }
}
