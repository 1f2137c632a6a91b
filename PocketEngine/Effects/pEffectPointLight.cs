/*
 * Loads a point-light shader pair and feeds it one light's and one material's values. The
 * constructor fetches a parameter for each uniform name once and keeps it in a field. Bind calls
 * the base Bind first and then writes uniforms: the active light's position, colours and range,
 * the shared ambient colour, the material colours, fixed texture units for four maps, a 1 or 0
 * flag per map, and a camera position built from the active camera's view and the screen size.
 * Unbind only defers to the base class.
 */
using Tao.Glfw;
using Tao.OpenGl;
using PocketEngine.Engine;
using PocketEngine.Lights;
using PocketEngine.Maths;
using PocketEngine.Cameras;
using PocketEngine.Materials;

namespace PocketEngine.Effects
{
    public class pEffectPointLight : pEffect
    {
        // Effect parameters
        private pEffectParameter LightPos;
        private pEffectParameter LightDiff;
        private pEffectParameter LightSpec;
        private pEffectParameter LightAmb;
        private pEffectParameter MatDiff;
        private pEffectParameter MatSpec;
        private pEffectParameter MatAmb;
        private pEffectParameter LightRange;

        // Mapping Textures
        private pEffectParameter DiffMap;
        private pEffectParameter SpecMap;
        private pEffectParameter NormMap;
        private pEffectParameter ShadMap;

        // Extras
        private pEffectParameter CamPos;
        private pEffectParameter DiffOn;
        private pEffectParameter SpecOn;
        private pEffectParameter NormOn;
        private pEffectParameter ShadOn;

        public pEffectPointLight()
            : base(new pVertexShader("Content/Shaders/BasicMaterialVert.glsl"),
            new pPixelShader("Content/Shaders/BasicMaterialFrag.glsl"))
        {
            // Each name here must match a uniform declared in the two shader files.
            LightPos = GetParameter("pLightPosition");
            LightDiff = GetParameter("pLightDiffuse");
            LightSpec = GetParameter("pLightSpecular");
            LightAmb = GetParameter("pLightAmbient");
            LightRange = GetParameter("pLightRange");

            MatDiff = GetParameter("pMaterialDiffuse");
            MatSpec = GetParameter("pMaterialSpecular");
            MatAmb = GetParameter("pMaterialAmbient");
            CamPos = GetParameter("pCameraPosition");

            DiffMap = GetParameter("pDiffuseMap");
            SpecMap = GetParameter("pSpecularMap");
            NormMap = GetParameter("pNormalMap");
            ShadMap = GetParameter("pShadowMap");
            DiffOn = GetParameter("pDiffuseMapping");
            SpecOn = GetParameter("pSpecularMapping");
            NormOn = GetParameter("pNormalMapping");
            ShadOn = GetParameter("pShadowMapping");

            // The constructor ends by calling Unbind with a freshly constructed default material.
            Unbind(new pMaterial());
        }

        public override void Bind(pMaterial mat)
        {
            // glUniform calls write to the program currently in use, so the base Bind runs before
            // any of the writes below.
            base.Bind(mat);

            #region Set Effect Params
            
            // set the available light effect parameters
            LightPos.SetVec3(pLight.Active.Position);
            LightDiff.SetCol(pLight.Active.DiffuseColor);
            LightSpec.SetCol(pLight.Active.SpecularColor);
            LightRange.SetFloat(pLight.Active.LightRange);
            LightAmb.SetCol(pLight.AmbientColor);

            // set the available material effect parameters
            MatDiff.SetCol(mat.DiffuseColor);
            MatSpec.SetCol(mat.SpecularColor);
            MatAmb.SetCol(mat.AmbientColor);

            // setup mapping samplers
            DiffMap.SetInt(0);
            NormMap.SetInt(1);
            SpecMap.SetInt(2);
            ShadMap.SetInt(3);

            // The flags go in as int uniforms, so each bool becomes 1 when true and 0 when false.
            if (mat.DiffuseMapping) DiffOn.SetInt(1); else DiffOn.SetInt(0);
            if (mat.NormalMapping) NormOn.SetInt(1); else NormOn.SetInt(0);
            if (mat.SpecularMapping) SpecOn.SetInt(1); else SpecOn.SetInt(0);
            if (mat.ShadowMapping) ShadOn.SetInt(1); else ShadOn.SetInt(0);

            // extra stuff
            CamPos.SetVec3(new pVec3(pCam.Active.ViewX + pEngine.Screen.Info.Width / 2, pCam.Active.ViewY + pEngine.Screen.Info.Height / 2, 25 * pCam.Active.ViewScale));
            #endregion

        }

        /// <summary>
        /// Only defers to the base Unbind; no parameter is reset here.
        /// </summary>
        public override void Unbind(pMaterial mat)
        {
            base.Unbind(mat);
        }
    }
}
