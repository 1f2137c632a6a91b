// Point light material: passes on the image coordinate (set 0), the shadow map coordinate
// (set 1) and the screen position, which is where the lights are placed.
varying vec3 pPosition;

void main()
{
    gl_TexCoord[0] = gl_MultiTexCoord0;
    gl_TexCoord[1] = gl_MultiTexCoord1;
    pPosition = gl_Vertex.xyz;
    gl_Position = ftransform();
}
