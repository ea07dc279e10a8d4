/*
 * Tests whether a renderer's world bounding box intersects the camera's frustum planes; occlusion
 * is ignored.
 */
using System;
using UnityEngine;

public static class RendererExtensions
{
    public static Boolean IsVisibleFrom(this Renderer renderer, Camera camera)
    {
        var planes = GeometryUtility.CalculateFrustumPlanes(camera);
        return GeometryUtility.TestPlanesAABB(planes, renderer.bounds);
    }
}
