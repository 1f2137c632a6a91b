// Soft particle: the image times pColor times the vertex colour.
uniform sampler2D pImage;
uniform vec4 pColor;

void main()
{
    gl_FragColor = texture2D(pImage, gl_TexCoord[0].st) * pColor * gl_Color;
}
