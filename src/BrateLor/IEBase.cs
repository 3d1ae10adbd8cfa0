/*
 * Base component for camera image effects. It lazily builds a hidden material from the shader
 * property, caches the Camera on the same GameObject, and lets derived code copy a source render
 * texture to a destination through that material. The shader must be set before the material is
 * first read. Disabling the component destroys the material, and the next read builds a new one.
 */
using System;
using UnityEngine;

namespace BrateLor
{
    namespace Shaders
    {
        namespace ImageEffects
        {
            [Serializable]
            [ExecuteInEditMode()]
            public class IEBase : MonoBehaviour
            {
                protected Material material
                {
                    get
                    {
                        // Unity's overloaded bool test also counts a destroyed material as
                        // missing, so after OnDisable destroys it the next read creates a fresh
                        // one from the current shader.
                        if (!_material)
                        {
                            _material = new Material(shader);
                            // HideAndDontSave keeps this runtime material out of the hierarchy and
                            // out of saved scenes, so it has to be freed by hand in OnDisable.
                            _material.hideFlags = HideFlags.HideAndDontSave;
                        }

                        return _material;
                    }
                }

                protected Shader shader { get; set; }

                protected Camera camera
                {
                    get
                    {
                        // Looked up once and cached; later reads reuse the stored reference.
                        if (!_camera)
                            _camera = GetComponent<Camera>();

                        return _camera;
                    }
                }

                void Awake()
                {

                }

                void Start()
                {

                }

                void Update()
                {

                }

                void OnRenderImage(RenderTexture source, RenderTexture destination)
                {

                }

                protected void blit(RenderTexture source, RenderTexture destination)
                {
                    // Goes through the material property, so the first blit creates the material
                    // if it does not exist yet.
                    Graphics.Blit(source, destination, material);
                }

                void OnDisable()
                {
                    if (_material)
                        DestroyImmediate(_material);
                }

                private Material _material;
                private Camera _camera;
            }
        }
    }
}
