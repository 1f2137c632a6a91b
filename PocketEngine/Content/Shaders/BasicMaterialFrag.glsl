// Point light material, one pass per light: the diffuse map times the material and light
// diffuse colours, fading to nothing at pLightRange from the light; the normal and specular
// maps when their flags are on; darkened by the light's shadow map when pShadowMapping is on;
// plus the ambient colours.
uniform vec3 pLightPosition;
uniform vec4 pLightDiffuse;
uniform vec4 pLightSpecular;
uniform vec4 pLightAmbient;
uniform float pLightRange;

uniform vec4 pMaterialDiffuse;
uniform vec4 pMaterialSpecular;
uniform vec4 pMaterialAmbient;
uniform vec3 pCameraPosition;

uniform sampler2D pDiffuseMap;
uniform sampler2D pNormalMap;
uniform sampler2D pSpecularMap;
uniform sampler2D pShadowMap;

uniform int pDiffuseMapping;
uniform int pNormalMapping;
uniform int pSpecularMapping;
uniform int pShadowMapping;

varying vec3 pPosition;

void main()
{
    vec2 uv = gl_TexCoord[0].st;
    vec4 base = pMaterialDiffuse;
    if (pDiffuseMapping == 1)
        base *= texture2D(pDiffuseMap, uv);

    vec3 toLight = pLightPosition - pPosition;
    float fade = max(1.0 - length(toLight) / pLightRange, 0.0);
    vec3 dir = normalize(toLight);

    // Screen y grows downward, so the map's green (up) is negative y.
    vec3 normal = vec3(0.0, 0.0, 1.0);
    float lambert = 1.0;
    if (pNormalMapping == 1)
    {
        normal = normalize(texture2D(pNormalMap, uv).rgb * 2.0 - 1.0) * vec3(1.0, -1.0, 1.0);
        lambert = max(dot(normal, dir), 0.0);
    }

    vec3 lit = base.rgb * pLightDiffuse.rgb * lambert * fade;

    if (pSpecularMapping == 1)
    {
        vec3 halfway = normalize(dir + normalize(pCameraPosition - pPosition));
        float shine = pow(max(dot(normal, halfway), 0.0), 16.0);
        lit += texture2D(pSpecularMap, uv).rgb * pMaterialSpecular.rgb * pLightSpecular.rgb * shine * fade;
    }

    if (pShadowMapping == 1)
        lit *= texture2D(pShadowMap, gl_TexCoord[1].st).r;

    gl_FragColor = vec4(lit + pLightAmbient.rgb * base.rgb + pMaterialAmbient.rgb, base.a);
}
