namespace mxwDotNetCS
{
}
