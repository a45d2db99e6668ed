// Stand-in for Emgu CV's native part: a small extern "C" shim over Debian's OpenCV 4.6 that the
// replacement assembly in this folder calls through DllImport. OpenCV errors are kept as text and
// reported by the return value, so no C++ exception crosses into the managed side.
#include <opencv2/core.hpp>
#include <opencv2/imgproc.hpp>
#include <opencv2/highgui.hpp>
#include <opencv2/videoio.hpp>
#include <opencv2/video.hpp>
#include <opencv2/objdetect.hpp>
#include <cstring>
#include <string>

using namespace cv;

static thread_local std::string last_error;

#define GUARD(body) try { body; return 0; } \
    catch (const std::exception& e) { last_error = e.what(); return -1; }

// The four values the managed side passes for a colour.
static Scalar to_scalar(const double* color) { return Scalar(color[0], color[1], color[2], color[3]); }

extern "C" {

const char* cvs_last_error() { return last_error.c_str(); }

Mat* cvs_mat_new() { return new Mat(); }
void cvs_mat_free(Mat* m) { delete m; }

void cvs_mat_info(Mat* m, int* rows, int* cols, int* type)
{
    *rows = m->rows; *cols = m->cols; *type = m->type();
}

// A new Mat holding a copy of rows*cols elements of the given type.
Mat* cvs_mat_from(int rows, int cols, int type, const void* data)
{
    Mat* m = new Mat(rows, cols, type);
    std::memcpy(m->data, data, m->total() * m->elemSize());
    return m;
}

void cvs_mat_copy_to(Mat* m, void* data)
{
    size_t row_bytes = m->cols * m->elemSize();
    for (int r = 0; r < m->rows; r++)
        std::memcpy((unsigned char*)data + r * row_bytes, m->ptr(r), row_bytes);
}

// Brings src to the given channel count (1 or 3, BGR order) and depth.
int cvs_convert(Mat* src, Mat* dst, int channels, int depth)
{
    GUARD(
        Mat tmp;
        if (src->channels() == channels) tmp = *src;
        else cvtColor(*src, tmp, channels == 1 ? COLOR_BGR2GRAY : COLOR_GRAY2BGR);
        tmp.convertTo(*dst, depth))
}

VideoCapture* cvs_capture_open(const char* file)
{
    VideoCapture* cap = new VideoCapture();
    try { if (cap->open(file)) return cap; } catch (const std::exception& e) { last_error = e.what(); }
    delete cap;
    return nullptr;
}
void cvs_capture_free(VideoCapture* cap) { delete cap; }
double cvs_capture_get(VideoCapture* cap, int prop) { return cap->get(prop); }
int cvs_capture_set(VideoCapture* cap, int prop, double value) { return cap->set(prop, value) ? 1 : 0; }
int cvs_capture_read(VideoCapture* cap, Mat* frame) { GUARD(cap->read(*frame)) }

int cvs_imshow(const char* name, Mat* img) { GUARD(imshow(name, *img); waitKey(1)) }
int cvs_wait_key(int delay) { return waitKey(delay); }

int cvs_resize(Mat* src, Mat* dst, int width, int height) { GUARD(resize(*src, *dst, Size(width, height))) }
int cvs_absdiff(Mat* a, Mat* b, Mat* dst) { GUARD(absdiff(*a, *b, *dst)) }

int cvs_circle(Mat* img, int x, int y, int radius, const double* color, int thickness)
{
    GUARD(circle(*img, Point(x, y), radius, to_scalar(color), thickness))
}

int cvs_line(Mat* img, int x1, int y1, int x2, int y2, const double* color, int thickness)
{
    GUARD(line(*img, Point(x1, y1), Point(x2, y2), to_scalar(color), thickness))
}

int cvs_arrowed_line(Mat* img, int x1, int y1, int x2, int y2, const double* color, int thickness,
                     int line_type, int shift, double tip_length)
{
    GUARD(arrowedLine(*img, Point(x1, y1), Point(x2, y2), to_scalar(color),
                      thickness, line_type, shift, tip_length))
}

int cvs_rectangle(Mat* img, int x, int y, int width, int height, const double* color, int thickness)
{
    GUARD(rectangle(*img, Rect(x, y, width, height), to_scalar(color), thickness))
}

int cvs_put_text(Mat* img, const char* text, int x, int y, int font, double scale, const double* color)
{
    GUARD(putText(*img, text, Point(x, y), font, scale, to_scalar(color)))
}

int cvs_farneback(Mat* prev, Mat* next, Mat* flow_x, Mat* flow_y, double pyr_scale, int levels,
                  int win_size, int iterations, int poly_n, double poly_sigma, int flags)
{
    GUARD(
        Mat flow;
        calcOpticalFlowFarneback(*prev, *next, flow, pyr_scale, levels, win_size, iterations, poly_n,
                                 poly_sigma, flags);
        extractChannel(flow, *flow_x, 0);
        extractChannel(flow, *flow_y, 1))
}

CascadeClassifier* cvs_cascade_new(const char* file)
{
    CascadeClassifier* cascade = new CascadeClassifier();
    try { if (cascade->load(file)) return cascade; last_error = std::string("cannot load cascade ") + file; }
    catch (const std::exception& e) { last_error = e.what(); }
    delete cascade;
    return nullptr;
}
void cvs_cascade_free(CascadeClassifier* cascade) { delete cascade; }

// Writes the found rectangles into rects as an N x 4 int matrix (x, y, width, height).
int cvs_cascade_detect(CascadeClassifier* cascade, Mat* img, double scale_factor, int min_neighbors, Mat* rects)
{
    GUARD(
        std::vector<Rect> found;
        cascade->detectMultiScale(*img, found, scale_factor, min_neighbors);
        Mat((int)found.size(), 4, CV_32S, found.data()).copyTo(*rects))
}

VideoWriter* cvs_writer_new(const char* file, int fourcc, double fps, int width, int height, int is_color)
{
    return new VideoWriter(file, fourcc, fps, Size(width, height), is_color != 0);
}
// A writer whose file could not be opened fails here, where OpenCV itself would drop the frame silently.
int cvs_writer_write(VideoWriter* writer, Mat* frame)
{
    GUARD(
        if (!writer->isOpened()) CV_Error(Error::StsError, "the video file cannot be opened for writing");
        writer->write(*frame))
}
void cvs_writer_free(VideoWriter* writer) { delete writer; }

Ptr<BackgroundSubtractorMOG2>* cvs_mog2_new(int history, double var_threshold, int detect_shadows)
{
    return new Ptr<BackgroundSubtractorMOG2>(createBackgroundSubtractorMOG2(history, var_threshold, detect_shadows != 0));
}
int cvs_mog2_apply(Ptr<BackgroundSubtractorMOG2>* mog2, Mat* img, Mat* mask) { GUARD((*mog2)->apply(*img, *mask)) }

}
