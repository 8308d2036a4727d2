/*
 * Stand-in for the native PPMd library (CompressPpmd.dll) that Syrora.Compress.PpmdCompressor calls
 * and that can't be had here. It has the library's two entry points and really compresses, but with
 * Deflate (zlib) instead of PPMd, so its data is not the library's: the output is the input's length
 * (4 bytes, little-endian) followed by a zlib stream. Bytes after the stream are ignored when decoding.
 * Built by TitanSuite.csproj into libCompressPpmd.so beside the program.
 */
#include <stdlib.h>
#include <string.h>
#include <zlib.h>

typedef void (*GetDataCallback)(unsigned char *data, int *size);
typedef void (*SetDataCallback)(unsigned char *data, int size);

enum { Chunk = 65536 };

/* Reads the whole input through the callback; returns NULL when out of memory. */
static unsigned char *read_all(GetDataCallback getData, size_t *length)
{
    size_t capacity = Chunk, used = 0;
    unsigned char *data = malloc(capacity);
    for (;;) {
        if (data == NULL) return NULL;
        if (capacity - used < Chunk) {
            unsigned char *grown = realloc(data, capacity * 2);
            if (grown == NULL) { free(data); return NULL; }
            data = grown;
            capacity *= 2;
        }
        int size = Chunk;
        getData(data + used, &size);
        if (size <= 0) break;
        used += (size_t)size;
    }
    *length = used;
    return data;
}

static void write_all(SetDataCallback setData, unsigned char *data, size_t length)
{
    while (length > 0) {
        int size = length > Chunk ? Chunk : (int)length;
        setData(data, size);
        data += size;
        length -= (size_t)size;
    }
}

void EncodeData(GetDataCallback getData, SetDataCallback setData, int maxOrder, int method)
{
    (void)maxOrder;
    (void)method;
    size_t length;
    unsigned char *input = read_all(getData, &length);
    if (input == NULL) return;

    uLongf packedLength = compressBound((uLong)length);
    unsigned char *output = malloc(4 + packedLength);
    if (output != NULL && compress2(output + 4, &packedLength, input, (uLong)length, Z_BEST_COMPRESSION) == Z_OK) {
        output[0] = (unsigned char)(length & 0xff);
        output[1] = (unsigned char)((length >> 8) & 0xff);
        output[2] = (unsigned char)((length >> 16) & 0xff);
        output[3] = (unsigned char)((length >> 24) & 0xff);
        write_all(setData, output, 4 + packedLength);
    }
    free(output);
    free(input);
}

void DecodeData(GetDataCallback getData, SetDataCallback setData, int maxOrder, int method)
{
    (void)maxOrder;
    (void)method;
    size_t length;
    unsigned char *input = read_all(getData, &length);
    if (input == NULL) return;
    if (length < 4) { free(input); return; }

    size_t plainLength = (size_t)input[0] | ((size_t)input[1] << 8) | ((size_t)input[2] << 16) | ((size_t)input[3] << 24);
    unsigned char *output = malloc(plainLength > 0 ? plainLength : 1);
    if (output != NULL) {
        z_stream stream;
        memset(&stream, 0, sizeof stream);
        stream.next_in = input + 4;
        stream.avail_in = (uInt)(length - 4);
        stream.next_out = output;
        stream.avail_out = (uInt)plainLength;
        if (inflateInit(&stream) == Z_OK) {
            if (inflate(&stream, Z_FINISH) == Z_STREAM_END) {
                write_all(setData, output, stream.total_out);
            }
            inflateEnd(&stream);
        }
    }
    free(output);
    free(input);
}
